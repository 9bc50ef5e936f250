using UnityEngine;

namespace ByteDance.Union
{
	/// <summary>
	/// Besides load and error, implementers must handle waterfall fill failures.
	/// </summary>
	public interface ABUNativeAdCallback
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
		void OnNativeAdLoad(ABUNativeAd nativeAd);

		/**
		 * waterfall ritid填充失败
		 */
		void OnWaterfallRitFillFail(string fillFailMessageInfo);
	}
}
