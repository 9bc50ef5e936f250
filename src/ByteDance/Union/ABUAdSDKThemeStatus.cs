namespace ByteDance.Union
{
	/**
	 * 广告SDK主题状态
	 */
	public enum ABUAdSDKThemeStatus
	{
		/**
		 * 简约
		 */
		ABUAdSDKThemeStatusNormal = 0,
		/**
		 * 炫酷
		 */
		ABUAdSDKThemeStatusNight = 1
	}
}
