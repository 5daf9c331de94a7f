/*
 * On an OnClick message, sets the current language to Language, but only if LocalizationManager
 * reports it available.
 */
using UnityEngine;

namespace I2.Loc
{
	public class dfSetLanguage : MonoBehaviour
	{
		public string Language ;
		
		void OnClick()
		{
			if (LocalizationManager.HasLanguage( Language, true, true, true ))
				LocalizationManager.CurrentLanguage = Language;
		}
	}
}
