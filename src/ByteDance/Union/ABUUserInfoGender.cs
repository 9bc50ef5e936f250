/*
 * Encodes user gender as an integer: female is 0 and male is 1.
 */
namespace ByteDance.Union
{
	public enum ABUUserInfoGender
	{
		ABUUserInfoGenderFemale = 0,
		ABUUserInfoGenderMale = 1
	}
}
