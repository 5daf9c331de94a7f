/*
 * Offers parameterless setters for English, French and Spanish, plus a setter by name that changes
 * the current language only when LocalizationManager reports that language available.
 */
using UnityEngine;

namespace I2.Loc
{
	public class tk2dChangeLanguage : MonoBehaviour
	{
		public void SetLanguage_English()
		{
			SetLanguage( "English" );
		}
		
		public void SetLanguage_French()
		{
			SetLanguage( "French" );
		}
		
		public void SetLanguage_Spanish()
		{
			SetLanguage( "Spanish" );
		}
		
		public void SetLanguage( string LangName )
		{
			if (LocalizationManager.HasLanguage( LangName, true, true, true ))
				LocalizationManager.CurrentLanguage = LangName;
		}
	}
}
