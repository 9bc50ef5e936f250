/*
 * Outcomes of a real-name check: the two positive values are successes that differ only by adult
 * or minor status, and every negative value is a refusal or failure.
 */
namespace ByteDance.Union
{
	public enum LGRNVerifiedResult
	{
		LGRNVerifiedResultSuccForAdult = 1,             ///< 认证为成年人，无任何限制
		LGRNVerifiedResultSuccForMinorAdult = 2,        ///< 认证为未成年人，当前玩家可能被限制使用产品的部分功能或服务
		/// <summary>
		/// This value is negative, so a sign test groups a repeat attempt with the failures.
		/// </summary>
		LGRNVerifiedResultAlreadyVerified = -1,         ///< 已经认证，不能重复认证
		LGRNVerifiedResultFailCommon = -2,              ///< 请求认证失败，具体原因查看encryptData或code
		LGRNVerifiedResultFailNet = -3,                 ///< 请求认证失败(网络问题导致失败)
		LGRNVerifiedResultFailInvalidCardID = -4,       ///< 传入的身份证无效
		LGRNVerifiedResultFailInvalidLoginToken = -5,   ///< 无效的登录token
		LGRNVerifiedResultFailNotMatch = -6,            ///< 姓名身份证不匹配
		LGRNVerifiedResultFailNotLogion = -7,           ///< 用户未登录
		LGRNVerifiedResultFailForGuest = -8,            ///< 匿名玩家不需要认证
		LGRNVerifiedResultFailUserCancle = -9           ///< 取消实名认证
	}
}
