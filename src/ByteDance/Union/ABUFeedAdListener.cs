using System.Collections.Generic;
using UnityEngine;

namespace ByteDance.Union
{
	/// <summary>
	/// The loaded ads arrive twice, once as the raw Java list and once as wrapped objects.
	/// </summary>
	public interface ABUFeedAdListener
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
		void OnFeedAdLoad(AndroidJavaObject list, List<ABUNativeAd> nativeAds);
	}
}
