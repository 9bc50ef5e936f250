/*
 * Result codes for sharing or authorization requests; zero is success and each failure is a
 * negative value from -1 to -5.
 */
namespace ByteDance.Union
{
	public enum LGADouyinOpenSDKErrorCode
	{
		/// <summary>
		/// The only non-negative value.
		/// </summary>
		LGADouyinOpenSDKSuccess = 0,          ///< 分享或授权成功
		LGADouyinOpenSDKErrorCodeCommon  = -1,         ///< 通用错误码，具体查看日志
		LGADouyinOpenSDKErrorCodeUserCanceled = -2,    ///< 用户取消授权
		LGADouyinOpenSDKErrorCodeSendFailed  = -3,     ///< 发送失败（用户在前置授权页面点击取消或点击授权）
		LGADouyinOpenSDKErrorCodeAuthDenied  = -4,     ///< 授权失败
		LGADouyinOpenSDKErrorCodeUnsupported = -5   ///> 不支持的授权类型
	}
}
