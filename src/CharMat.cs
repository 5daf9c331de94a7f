/*
 * On its first call, GetMaterial collects child sprite materials that use the "Custom/Transparent
 * Cutout" shader, and later calls return that cached list.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharMat : MyClass {
	public List<Material> _MaterialList = new List<Material>();
	
	public List<Material> GetMaterial()	{
		if (_MaterialList.Count == 0) {
			// Passing true includes inactive children. If nothing matches, the list stays empty
			// and the search repeats on the next call.
			SpriteRenderer[] _SpriteRenderers = _transform.GetComponentsInChildren<SpriteRenderer>(true);
			for (int i = 0; i < _SpriteRenderers.Length; i++) {
				if (_SpriteRenderers[i].material.shader.name.Equals("Custom/Transparent Cutout")) {
					_MaterialList.Add(_SpriteRenderers[i].material);				
				}
			}
		}
		return _MaterialList;
	}
}
