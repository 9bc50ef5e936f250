namespace ByteDance.Union
{
	/**
	 * 录屏操作
	 */
	public enum LGScreenRecordOperate
	{
		/// <summary>
		/// Values are explicit from 0 to 3, so the numbers stay fixed even if the members are
		/// reordered.
		/// </summary>
		START = 0,  //开始录屏
		PAUSE = 1,  //暂停录屏
		RESUME = 2, //恢复录屏
		STOP = 3    //停止录屏
	}
}
