namespace ByteDance.Union
{
	/// <summary>
	/// Implementers must supply all three members, including the waterfall fill-failure report.
	/// </summary>
	public interface ABUBannerAdCallback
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
		void OnBannerAdLoad(ABUBannerAd ad);

		/**
		 * waterfall ritid填充失败
		 */
		void OnWaterfallRitFillFail(string fillFailMessageInfo);
	}
}
