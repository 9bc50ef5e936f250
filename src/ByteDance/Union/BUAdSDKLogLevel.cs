namespace ByteDance.Union
{
	/**
	 * 广告SDK的日志等级
	 */
	public enum BUAdSDKLogLevel
	{
		/**
		 * 没有日志
		 */
		BUAdSDKLogLevelNone = 0,
		/**
		 * 错误日志
		 */
		BUAdSDKLogLevelError = 1,
		/**
		 * Debug的日志，仅开发阶段使用
		 */
		BUAdSDKLogLevelDebug = 2
	}
}
