/*
 * Declares the three events a banner ad reports: click, show and dismiss.
 */
namespace ByteDance.Union
{
	public interface ABUBannerAdInteractionCallback
	{
		/**
		 * 点击回调
		 */
		void OnAdClicked();

		/**
		 * 展现回调
		 */
		void OnAdShow();

		/**
		 * 消失回调
		 */
		void OnAdDismiss();
	}
}
