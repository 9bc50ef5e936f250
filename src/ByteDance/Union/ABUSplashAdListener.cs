namespace ByteDance.Union
{
	/// <summary>
	/// A load timeout has its own member, separate from OnError.
	/// </summary>
	public interface ABUSplashAdListener
	{
		/**
		 * 失败回调
		 * code 失败code
		 * message 失败信息
		 */
		void OnError(int code, string message);

		/**
		 * 广告加载成功回调
		 */
		void OnSplashAdLoad(ABUSplashAd ad);

		/**
		 * 广告加载超时
		 */
		void OnAdLoadTimeout();
	}
}
