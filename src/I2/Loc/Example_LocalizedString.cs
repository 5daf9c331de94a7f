/*
 * Sample showing that LocalizedString converts implicitly to and from string: terms are assigned
 * as plain text and read back into a string.
 */
using UnityEngine;

namespace I2.Loc
{
	public class Example_LocalizedString : MonoBehaviour {

		public LocalizedString _MyLocalizedString ;

		public string _NormalString;

		[TermsPopup]
		public string _StringWithTermPopup;
		
		void Start () {

			_MyLocalizedString = "Term1" ;
			Debug.Log (_MyLocalizedString );
			_MyLocalizedString = "Term2" ;
			string myString = _MyLocalizedString ;
			Debug.Log (myString) ;
		}

	}
}
