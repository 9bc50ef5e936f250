namespace ByteDance.Union
{
	/**
	 * 激励视频加载回调
	 */
	public interface ABURewardVideoAdCallback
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
		void OnRewardVideoAdLoad(object ad);

		/**
		 * 广告缓存成功时回调
		 */
		void OnRewardVideoAdCached();
	}
}
