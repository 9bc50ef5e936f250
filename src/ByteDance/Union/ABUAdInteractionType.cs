namespace ByteDance.Union
{
	/// <summary>
	/// Values are explicit and start at 2; UNKNOWN is -1, and 0 and 1 are never used.
	/// </summary>
	public enum ABUAdInteractionType
	{
		/**
		 * 浏览器打开广告
		 */
		BROWSER = 2,
		/**
		 * 落地页打开广告
		 */
		LANDING_PAGE = 3,
		/**
		 * 下载app广告
		 */
		DOWNLOAD = 4,
		/**
		 * 拨打电话广告
		 */
		DIAL = 5,
		/**
		 * 未知广告类型
		 */
		UNKNOWN = -1
	}
}
