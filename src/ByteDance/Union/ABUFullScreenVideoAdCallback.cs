namespace ByteDance.Union
{
	/**
	 * 全屏视频广告加载回调
	 */
	public interface ABUFullScreenVideoAdCallback
	{
		/**
		 * 失败回调
		 * code 失败code
		 * message 失败信息
		 */
		void OnError(int code, string message);

		/**
		 * 广告加载
		 */
		void OnFullScreenVideoAdLoad(object ad);

		/**
		 * 广告缓存成功时回调
		 */
		void OnFullScreenVideoAdCached();
	}
}
