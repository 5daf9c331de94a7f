/*
 * Replaces {PLAYER_COLOR} in Localize.MainTranslation with the translation of the "Color/Red"
 * term, and skips empty translations.
 */
using UnityEngine;

namespace I2.Loc
{
	public class CallbackNotification : MonoBehaviour
	{
		public void OnModifyLocalization ()
		{
			if (string.IsNullOrEmpty(Localize.MainTranslation))
				return;
			
			string colorTag = LocalizationManager.GetTermTranslation("Color/Red");
			
			Localize.MainTranslation = Localize.MainTranslation.Replace("{PLAYER_COLOR}", colorTag);
		}
	}
}
