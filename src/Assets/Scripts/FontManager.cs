/*
 * When the current language is Korean or the Korean sales variant, replaces the material and font
 * of SpriteText objects with entries from fontLib. The replacement is chosen by a substring of the
 * object's current material name. check, run from Awake, covers every SpriteText in the scene, and
 * setChildren covers the SpriteTexts under one given object. For other languages the text is left
 * untouched.
 */
using UnityEngine;

public class FontManager : MonoBehaviour 
{
		
	public static FontManager m_instance;

	/// <summary>
	/// Indexed by the Fonts enum values, so each position that applyFont uses must hold both a
	/// material and a font data asset.
	/// </summary>
	public FontToChange[] fontLib = new FontToChange[4];
	
	[System.Serializable]
	public class FontToChange{
		public Material mat;
		public TextAsset txt;
	}
	
	//order of fontlib array
	private enum Fonts
	{
		SheepSans,
		Rumpelstilts,
		dejaVu,
		ReferenceSans,
		Upheaval,
		UKIJKuYB
	}
	
	//awake method
	void Awake()
	{
		
		// Each Awake overwrites this, so the instance that woke most recently is the one others
		// reach.
		m_instance = this;
		check();
		
	}
	
	//start method
	void Start () 
	{

		
	}

	//check method	
	public void check()
	{
		if(LocalizationManager.m_CurrentLanguage == LocalizationManager.Language.KOREAN || LocalizationManager.m_CurrentLanguage == LocalizationManager.Language.KOREANSALES){
			Object[] tabGameObject = Object.FindSceneObjectsOfType(typeof(SpriteText));
			applyFont((SpriteText[])tabGameObject, tabGameObject.Length);
		}
				
	}
	
	//setChildren method
	public void setChildren(GameObject g)
	{
		if(LocalizationManager.m_CurrentLanguage == LocalizationManager.Language.KOREAN || LocalizationManager.m_CurrentLanguage == LocalizationManager.Language.KOREANSALES){
			SpriteText[] tabGameObject = g.GetComponentsInChildren<SpriteText>();
			applyFont(tabGameObject, tabGameObject.Length);
		}
	}
	
	
	
	//applyfont method
	private void applyFont(SpriteText[] tab, int objt)
	{
		SpriteText[] objTtochange = new SpriteText[objt];
		
		for(int i = 0; i< objTtochange.Length; i++)
		{
			objTtochange[i] = tab[i];
			// Only the first matching name is applied, and materials that match none are left
			// unchanged. Some swaps also shrink characterSize by a fixed amount; for example, a
			// size of 10 on a "Twelve" material becomes 9.
			if(objTtochange[i].renderer.material.name.Contains("Conway"))
			{
				objTtochange[i].renderer.material =  fontLib[(int)Fonts.SheepSans].mat;
				objTtochange[i].font =  fontLib[(int)Fonts.SheepSans].txt;
			}else 
			if(objTtochange[i].renderer.material.name.Contains("Twelve"))
			{
				objTtochange[i].renderer.material =  fontLib[(int)Fonts.Rumpelstilts].mat;
				objTtochange[i].font =  fontLib[(int)Fonts.Rumpelstilts].txt;
				objTtochange[i].characterSize-=1;
			}else 
			if(objTtochange[i].renderer.material.name.Contains("Fette"))
			{
				objTtochange[i].renderer.material =  fontLib[(int)Fonts.dejaVu].mat;
				objTtochange[i].font =  fontLib[(int)Fonts.dejaVu].txt;
				objTtochange[i].characterSize-=0.5f;
			}else 
			if(objTtochange[i].renderer.material.name.Contains("GillSansMT"))
			{
				objTtochange[i].renderer.material =  fontLib[(int)Fonts.ReferenceSans].mat;
				objTtochange[i].font =  fontLib[(int)Fonts.ReferenceSans].txt;
				objTtochange[i].characterSize-=0.2f;
			}else 
			if(objTtochange[i].renderer.material.name.Contains("EditUndo"))
			{
				objTtochange[i].renderer.material =  fontLib[(int)Fonts.Upheaval].mat;
				objTtochange[i].font =  fontLib[(int)Fonts.Upheaval].txt;
			}else
			if(objTtochange[i].renderer.material.name.Contains("AnconaCDHeavy"))
			{
				objTtochange[i].renderer.material =  fontLib[(int)Fonts.UKIJKuYB].mat;
				objTtochange[i].font =  fontLib[(int)Fonts.UKIJKuYB].txt;
				objTtochange[i].characterSize-=0.4f;
			}
			
		}
		
	}
	
}
