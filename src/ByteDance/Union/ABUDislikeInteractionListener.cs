namespace ByteDance.Union
{
	/**
	 * 负反馈回调
	 */
	public interface ABUDislikeInteractionListener
	{
		/**
		 * 选择dislike按钮
		 * position 选项位置
		 * value    选项内容
		 */
		void OnSelected(int position, string value);

		/**
		 * dislike dialog 取消
		 */
		void OnCancel();

		/// <summary>
		/// Every implementer must supply this member along with the selection and cancel members.
		/// </summary>
		void OnRefuse();
	}
}
