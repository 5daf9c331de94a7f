/*
 * Switches to the next language every three seconds, beginning three seconds after Start, by
 * rescheduling itself with Invoke.
 */
using UnityEngine;
using System.Collections.Generic;

namespace I2.Loc
{
	public class ToggleLanguage : MonoBehaviour
	{
	
		void Start ()
		{
			Invoke ("test", 3f);
		}
	
		void test ()
		{
			List<string> allLangs = LocalizationManager.GetAllLanguages (true);
			int index = allLangs.IndexOf (LocalizationManager.CurrentLanguage);
			// An unknown current language restarts at the first entry. Otherwise the modulo wraps,
			// so with 3 languages index 2 goes to 0.
			if (index < 0)
				index = 0;
			else
				index = (index+1) % allLangs.Count;
			LocalizationManager.CurrentLanguage = allLangs[index];
		
			Invoke ("test", 3f);
		}
	
	}
}
