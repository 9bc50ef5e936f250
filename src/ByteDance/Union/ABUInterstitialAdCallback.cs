namespace ByteDance.Union
{
	/// <summary>
	/// The loaded ad is passed as a plain object, so the receiver has to cast it.
	/// </summary>
	public interface ABUInterstitialAdCallback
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
		void OnInterstitialAdLoad(object ad);
	}
}
