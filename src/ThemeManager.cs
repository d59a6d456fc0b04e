/*
 * Holds a list of three-color themes and publishes the active one through the static GameKeys
 * colors, which Update eases toward the target theme each frame. The state is static, so the first
 * Awake sets it up and later instances reuse it. ChangeNextTheme advances to the next theme and
 * swaps the tile texture. The tile and button materials are shared, so setting their _Color
 * recolors every object that uses them.
 */
using UnityEngine;

[System.Serializable]
public class ThemeColors
{
	public Color primaryColor;
	public Color secondaryColor;
	public Color mainColor;
}

public class ThemeManager : MonoBehaviour {

	public ThemeColors[] themeClrs;
	public static ThemeColors[] themeColor;
	public static float themePeriod;
	static public float smothing;
	static ThemeColors currentThemeColor;
	static int currentIndexMaterial;
	static Material sharedMaterialTile;
	static Material sharedMaterialButton;

	public bool isTesting = true;

	void Awake()
	{
		// Because currentThemeColor is static, this setup runs only for the first instance to
		// wake.
		if(currentThemeColor == null)
		{

			currentThemeColor = new ThemeColors();
			themeColor = themeClrs;
			sharedMaterialButton = Resources.Load("Material/Material_ButtonPrimary") as Material;
			sharedMaterialTile = Resources.Load("Material/Material_Tile_GredientTranspatent") as Material;
			themePeriod = 30f;
			smothing = 0.5f;
			// Starting at -1 makes the following ChangeNextTheme select theme 0. The materials
			// must be loaded first, because that call sets the tile texture.
			currentIndexMaterial = -1;
			ChangeNextTheme();

			GameKeys.PRIMERYCOLOR = currentThemeColor.primaryColor;
			GameKeys.SECONDRYCOLOR = currentThemeColor.secondaryColor;
			GameKeys.MAINCOLOR = currentThemeColor.mainColor;

			sharedMaterialTile.SetColor("_Color", GameKeys.MAINCOLOR);
			sharedMaterialButton.SetColor("_Color", GameKeys.MAINCOLOR);

		}

		// themeColor holds its own reference to the array, so clearing this field does not clear
		// themeColor.
		if(!isTesting)
			themeClrs = null;
	}

	void Update () {

		if(isTesting)
		{
			themeColor = themeClrs;
			updateCurrentThemeIndex(0);
			GameKeys.PRIMERYCOLOR = currentThemeColor.primaryColor;
			GameKeys.SECONDRYCOLOR = currentThemeColor.secondaryColor;
			GameKeys.MAINCOLOR = currentThemeColor.mainColor;
		}


		if(GameKeys.PRIMERYCOLOR != currentThemeColor.primaryColor)
		{
			// The Lerp factor is smothing times deltaTime, for example 0.5 × 0.016 = 0.008, so
			// each frame closes under one percent of the remaining gap.
			GameKeys.PRIMERYCOLOR = Color.Lerp(GameKeys.PRIMERYCOLOR, currentThemeColor.primaryColor, smothing * Time.deltaTime);
		}

		if(GameKeys.SECONDRYCOLOR != currentThemeColor.secondaryColor)
		{
			GameKeys.SECONDRYCOLOR = Color.Lerp(GameKeys.SECONDRYCOLOR, currentThemeColor.secondaryColor, smothing * Time.deltaTime);
		}

		if(GameKeys.MAINCOLOR != currentThemeColor.mainColor)
		{
			GameKeys.MAINCOLOR = Color.Lerp(GameKeys.MAINCOLOR, currentThemeColor.mainColor, smothing * Time.deltaTime);

			sharedMaterialTile.SetColor("_Color", GameKeys.MAINCOLOR);
			sharedMaterialButton.SetColor("_Color", GameKeys.MAINCOLOR);
		}
	}

	static void updateCurrentThemeIndex(int indx)
	{
		currentThemeColor.primaryColor = themeColor[indx].primaryColor;
		currentThemeColor.secondaryColor = themeColor[indx].secondaryColor;
		currentThemeColor.mainColor = themeColor[indx].mainColor;
	}

	static public void ChangeNextTheme()
	{
		// Wraps to 0 after the last theme. With three themes the index runs 0, 1, 2, 0, and index
		// 2 loads Texture/Tiles_Texture_2.
		currentIndexMaterial = (currentIndexMaterial == themeColor.Length-1)?0:currentIndexMaterial + 1;
		updateCurrentThemeIndex(currentIndexMaterial);
		sharedMaterialTile.SetTexture("_MainTex", Resources.Load("Texture/Tiles_Texture_" + currentIndexMaterial) as Texture);
	}
}
