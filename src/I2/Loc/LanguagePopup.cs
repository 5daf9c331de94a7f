/*
 * Fills this object's UIPopupList with the source's languages and selects the current language, or
 * the first entry if it is absent. Choosing an entry sets the current language.
 */
using UnityEngine;

namespace I2.Loc
{
	public class LanguagePopup : MonoBehaviour
	{
		public LanguageSource Source;
		
		void Start ()
		{
			UIPopupList Popup = GetComponent <UIPopupList> ();
			Popup.items = Source.GetLanguages (true);
			EventDelegate.Add (Popup.onChange, OnValueChange);
			int index = Popup.items.IndexOf (LocalizationManager.CurrentLanguage);
			Popup.value = Popup.items[ index>=0 ? index : 0];
		}
		
		public void OnValueChange ()
		{
			LocalizationManager.CurrentLanguage = UIPopupList.current.value;
		}
	}
}
