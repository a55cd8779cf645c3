/*
 * Draws a UI Text's digits as sprite objects under this grid. Start makes a template GameObject
 * with a SpriteRenderer, sizes the grid cells to the font size and builds once. Update destroys
 * the children and rebuilds whenever text.text differs from builtText, instantiating one template
 * copy per character.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(GridLayoutGroup))]
public class SpriteSystem : MonoBehaviour {

	public Sprite[] numbers;
	public Text text;
	public GridLayoutGroup grid;

	char[] textToChar;
	Sprite[] charToSprite;
	GameObject imageTemp;

	string builtText;

	void Start()
	{
		imageTemp = new GameObject();
		imageTemp.AddComponent<SpriteRenderer>();

		grid.cellSize = new Vector2 (text.fontSize,text.fontSize);
		builtText = text.text;
		Rebuild();
	}

	void CharToSprite(char[] characters)
	{
		foreach ( char character in characters)
		{
			// Any non-digit maps to 0, so "1.5" shows three sprites: 1, 0, 5.
			int digit = CharToInt( character );
			GameObject img = Instantiate(imageTemp);
			img.gameObject.GetComponent<SpriteRenderer>().sprite = numbers[digit];
			// Scale is set before SetParent, which by default keeps world scale, so the final
			// local scale also depends on this object's own scale.
			img.transform.localScale = new Vector3(text.fontSize,text.fontSize,1);
			img.transform.SetParent(transform);
		}
	}

	//should have used int.convert probably lol
	int CharToInt(char character)
	{
		switch(character)
		{
			case '0':
			return 0;
			case '1':
			return 1;
			case '2':
			return 2;
			case '3':
			return 3;
			case '4':
			return 4;
			case '5':
			return 5;
			case '6':
			return 6;
			case '7':
			return 7;
			case '8':
			return 8;
			case '9':
			return 9;
			default:
			return 0;
		}
	}

	void DestroyImages( Transform parent)
	{
		foreach (Transform child in parent)
		{
			Destroy( child.gameObject );
		}
	}

	void Rebuild()
	{
		textToChar = text.text.ToCharArray();
		CharToSprite(textToChar);
		// builtText records the text last built, so Update rebuilds only when the text changes.
		builtText = text.text;
	}

	void Update()
	{
		if(builtText!=text.text)
		{
			DestroyImages( transform );
			Rebuild();
		}
	}
}
