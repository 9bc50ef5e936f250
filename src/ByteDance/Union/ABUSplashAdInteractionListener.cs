/*
 * Lists the events a shown splash ad reports back: clicks and shows carrying an integer type,
 * skip, countdown end, close, waterfall fill failure, and show failure.
 */
using UnityEngine;

namespace ByteDance.Union
{
	public interface ABUSplashAdInteractionListener
	{
		/**
		 * 点击回调
		 */
		void OnAdClicked(int type);

		/**
		 * 展现回调
		 */
		void OnAdShow(int type);

		/**
		 * 跳过回调
		 */
		void OnAdSkip();

		/**
		 * 倒计时结束回调
		 */
		void OnAdTimeOver();

		/**
		 * 点击跳过回调
		 */
		void OnAdClose();

		/**
		 * waterfall ritid填充失败
		 */
		void OnWaterfallRitFillFail(string fillFailMessageInfo);

		/**
		 * 广告显示失败
		 */
		void OnAdShowFailed(int errcode, string errorMsg);
	}
}
