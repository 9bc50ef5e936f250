/**
 * ABU广告平台类型
 */
namespace ByteDance.Union
{
	/// <summary>
	/// Zero and negative values are configuration states, not networks; only positive values name
	/// an ad network.
	/// </summary>
	public enum ABUAdnType
	{
		/**
		 * 不能获取的配置
		 */
		ABUAdnNoPermission = -3,
		/**
		 * 没有数据
		 */
		ABUAdnNoData = -2,
		/**
		 * 没有配置
		 */
		ABUAdnNone = 0,
		/**
		 * 穿山甲
		 */
		ABUAdnPangle = 1,
		/**
		 * Admob
		 */
		ABUAdnAdmob = 2,
		/**
		 * 优量汇
		 */
		ABUAdnGDT = 3,
		/**
		 * 百度
		 */
		ABUAdnBaidu = 4,
		/**
		 * Unity
		 */
		ABUAdnUnity = 5,
		/**
		 * Sigmob
		 */
		ABUAdnSigmob = 6,
		/**
		 * Kuaishou
		 */
		ABUAdnKs = 7,
		/**
		 * Mintegral
		 */
		ABUAdnMTG = 8
	}
}
