/*
 * Picks the shared media kind: the image member is 0 and the video member is 1.
 */
namespace ByteDance.Union
{
	public enum LGADouyinOpenSDKShareMediaType
	{
		LGADouyinOpenSDKShareMediaTypeImage,
		LGADouyinOpenSDKShareMediaTypeVideo
	}
}
