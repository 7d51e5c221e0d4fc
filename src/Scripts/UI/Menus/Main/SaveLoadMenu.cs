/*
 * Runs one persistent panel for both saving and loading, listing the .xml saves in the persistent
 * data folder newest first, each with a thumbnail. ShowForSave and ShowForLoad switch the titles,
 * buttons and name field. Save captures a 128-pixel-wide screenshot through a dedicated camera and
 * hands it to GameManager with the name. Thumbnails load through WWW requests kept in a list
 * parallel to the scroll list, so every add, insert and removal changes both at the same index.
 * Loads and deletes may wait on a shared confirmation box polled in Update, and a chosen load
 * starts only after the dismiss transition ends.
 */
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

public class SaveLoadMenu: MonoBehaviour 
{
	private enum eConfirmationState
	{
		None,
		ConfirmLoad,
		ConfirmDelete
	}

	private static SaveLoadMenu m_Instance;
	[HideInInspector]
	public UIBistateInteractivePanel m_Panel;

	public UITextField m_SaveNameInput;
	public UIScrollList m_SavedGameList;
	public GameObject m_SavedGameItemPrefab;

	public GameObject m_TitleSave;
	public GameObject m_TitleLoad;
	public GameObject m_SaveButton;
	public GameObject m_LoadButton;

	public GameObject m_SaveCameraPrefab;
	private Camera m_SaveCamera;

	/// <summary>
	/// m_DefaultText means the field still shows the localized placeholder; m_FirstShowSave means
	/// the field has not been focused since the last ShowForSave.
	/// </summary>
	private bool m_DefaultText = true;
	private bool m_FirstShowSave = true;
	/// <summary>
	/// Unselected items are fully transparent; a selected item gets 15 percent white.
	/// </summary>
	private Color m_NormalColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
	private Color m_SelectedColor = new Color(1.0f, 1.0f, 1.0f, 0.15f);
	/// <summary>
	/// Pre-fills the save field and names the save that is loaded after dismissal.
	/// </summary>
	private string m_LastSaveName = string.Empty;

	private ConfirmationBox m_ConfirmationBox;
	private eConfirmationState m_ConfirmationState = eConfirmationState.None;

	UIRadioBtn m_SelectedItem;
	private bool m_LoadSavedGame = false; //selected a game from the load menu
	/// <summary>
	/// One image request per list item, in the same order as m_SavedGameList.
	/// </summary>
	private System.Collections.Generic.List<WWW> m_SaveImageList = new System.Collections.Generic.List<WWW>();

	void Awake() 
	{
		if(m_Instance == null)
		{
			m_Instance = this;
		}
		else
		{
			Destroy(gameObject);
			Debug.LogWarning("Tried to create another SaveLoadMenu");
		}

		FontManager.m_instance.setChildren(this.gameObject);
	}

	public static SaveLoadMenu GetInstance()
	{
		return m_Instance;
	}

	// Use this for initialization
	void Start () 
	{
		// The menu and its save camera survive scene loads, so Start builds the saved-game list
		// only once.
		DontDestroyOnLoad(this.gameObject);

		Vector3 target = new Vector3(0,0,-46);
		Vector3 off = new Vector3(0,-30,-46);
		
		//position offscreen until used
		transform.position = off;

		//get panel
		m_Panel = GetComponent<UIBistateInteractivePanel>();
		
		//Bring In Forward
		EZTransition transition = m_Panel.Transitions.list[0];
		// Bring In Forward slides the panel from y -30 to the centre, and the dismiss transition
		// slides it back.
		AnimParams paramElement = transition.AddElement(EZAnimation.ANIM_TYPE.Translate);		
		paramElement.easing = EZAnimation.EASING_TYPE.Linear;
		paramElement.mode = EZAnimation.ANIM_MODE.FromTo;
		paramElement.vec = off;
		paramElement.vec2 = target;
		transition.AddTransitionStartDelegate(TransitionStartDelegate);

		//Dismiss Forward
		transition = m_Panel.Transitions.list[2];
		paramElement = transition.AddElement(EZAnimation.ANIM_TYPE.Translate);		
		paramElement.easing = EZAnimation.EASING_TYPE.Linear;
		paramElement.mode = EZAnimation.ANIM_MODE.FromTo;
		paramElement.vec = target;
		paramElement.vec2 = off;
		transition.AddTransitionStartDelegate(TransitionStartDelegate);
		// Only the dismiss transition has an end delegate, which frees thumbnails and performs any
		// pending load.
		transition.AddTransitionEndDelegate(TransitionEndDelegate);
		
		GameManager.GetInstance().SetupButtonTransitions(gameObject);
		GameManager.GetInstance().SetupButtonSFX(gameObject);
		
		//add event for focusing inputs and validation delegate
		m_SaveNameInput.SetFocusDelegate(FocusSaveName);
		m_SaveNameInput.SetValidationDelegate(ValidateSaveName);

		// The save camera starts at the main camera's position and is enabled only while a
		// thumbnail is captured.
		GameObject camGO = Instantiate(m_SaveCameraPrefab, Camera.main.gameObject.transform.position, Quaternion.identity) as GameObject;
		camGO.transform.parent =  this.gameObject.transform.parent;
		m_SaveCamera = camGO.GetComponent<Camera>();
		DontDestroyOnLoad(camGO);

		m_ConfirmationBox = GameManager.GetInstance().GetConfirmationBox();

		ShowSavedGames();
	}

	private void TransitionStartDelegate(EZTransition transition)
	{
		// Pausing and the pointer change only when the menu is used inside a game scene.
		if(GameManager.GetInstance().IsCurrentSceneInGame())
		{
			if(transition.name == "Bring In Forward")
			{
				PlayerController.GetInstance().PauseGame(true);
				GameManager.GetInstance().ShowDefaultPointer(true);
			}
			else if(transition.name == "Dismiss Forward")
			{				
				PlayerController.GetInstance().PauseGame(false);
				GameManager.GetInstance().ShowDefaultPointer(false);
			}
		}
	}

	private void TransitionEndDelegate(EZTransition transition)
	{
		// Destroys every thumbnail texture when the panel closes; Update reassigns them from the
		// finished requests on the next show.
		for (int i = 0; i < m_SavedGameList.Count; i++)
		{
			UIButton ss = ((UIListItemContainer)m_SavedGameList.GetItem(i)).gameObject.GetComponentsInChildren<UIButton>(true)[0];
			
			if(ss.renderer.material.mainTexture != null)
			{
				Destroy(ss.renderer.material.mainTexture);
				ss.renderer.material.mainTexture = null;
			}
		}
		
		// The flag is cleared first. The points and achievement managers are marked not loaded
		// before GameManager loads the save named by m_LastSaveName.
		if(m_LoadSavedGame)
		{
			m_LoadSavedGame = false;
			InGamePointsManager.instance.isLoaded = false;
			AchievementsManager.GetInstance().isLoaded = false;
			GameManager.GetInstance().LoadSavedGame(m_LastSaveName);			
		}

		ResetSelection();
	}

	// Update is called once per frame
	void Update () 
	{
		//don't update list until it's up
		if(m_Panel.IsShowing)
		{
			// Thumbnails are applied only when the request list matches the item list one to one;
			// an empty list or any mismatch skips the pass.
			if(m_SaveImageList.Count > 0 && m_SaveImageList.Count == m_SavedGameList.Count)
			{
				for (int i = 0; i < m_SavedGameList.Count; i++)
				{
					UIButton ss = ((UIListItemContainer)m_SavedGameList.GetItem(i)).gameObject.GetComponentsInChildren<UIButton>(true)[0];
			
					// Textures are attached only to buttons active in the hierarchy and destroyed
					// on inactive ones.
					if(ss.gameObject.activeInHierarchy)
					{
						if(ss.renderer.material.mainTexture == null && m_SaveImageList[i].isDone)
						{
							ss.renderer.material.mainTexture = m_SaveImageList[i].textureNonReadable;
						}
					}
					else
					{
						if(ss.renderer.material.mainTexture != null)
						{
							Destroy(ss.renderer.material.mainTexture);
							ss.renderer.material.mainTexture = null;
						}
					}
				}
			}
		}

		if(m_ConfirmationState == eConfirmationState.ConfirmLoad)
		{
			// A response of 0 means unanswered. Any positive response ends the wait: 1, the first
			// button labelled yes, runs the action, and any other value counts as no.
			if(m_ConfirmationBox.GetResponse() > 0)
			{
				//yes
				if(m_ConfirmationBox.GetResponse() == 1)
				{
					Load();
				}
				
				m_ConfirmationBox.ResetResponse();
				m_ConfirmationState = eConfirmationState.None;					
			}
		}
		else if(m_ConfirmationState == eConfirmationState.ConfirmDelete)
		{
			if(m_ConfirmationBox.GetResponse() > 0)
			{
				//yes
				if(m_ConfirmationBox.GetResponse() == 1)
				{
					Delete();
				}
				
				m_ConfirmationBox.ResetResponse();
				m_ConfirmationState = eConfirmationState.None;					
			}
		}
	}

	/// <summary>
	/// Clears the placeholder on first focus, and also clears a name pre-filled by ShowForSave the
	/// first time the field is focused after it. Selecting a list item clears both flags, so its
	/// name survives focusing.
	/// </summary>
	private void FocusSaveName(UITextField field)
	{
		if(m_DefaultText)
		{
			m_DefaultText = false;
			m_FirstShowSave = false;
			field.Text = string.Empty;
		}
		else if(m_FirstShowSave)
		{
			m_FirstShowSave = false;
			field.Text = string.Empty;
		}
	}

	private string ValidateSaveName(UITextField field, string text, ref int insertionPoint)
	{
		// Keeps only letters, digits, underscores and spaces in any script, so "My Save!#1"
		// becomes "My Save1"; the insertion point is not adjusted.
		text = Regex.Replace(text, @"[^\p{L}\p{N}_ ]", "");

		return text;
	}

	/// <summary>
	/// A fresh save passes its captured image here; listed saves pass null and get their image
	/// later from Update.
	/// </summary>
	private UIListItemContainer MakeListItem(string saveName, Texture2D saveImage)
	{
		GameObject obj = Instantiate(m_SavedGameItemPrefab) as GameObject;
		UIListItemContainer lic = obj.GetComponent<UIListItemContainer>();
		lic.Text = saveName;

		UIRadioBtn btn = obj.GetComponentInChildren<UIRadioBtn>();
		btn.AddValueChangedDelegate(SelectSavedGame);
		// The save name is stored as button data and read back by Load and Delete.
		btn.data = saveName;
		btn.Color = m_NormalColor;

		if(saveImage != null)
		{
			obj.GetComponentInChildren<UIButton>().renderer.material.mainTexture = saveImage;
		}

		return lic;
	}

	/*
	 * Find all the saved games and list their buttons 
	*/
	private void ShowSavedGames()
	{
		//See if any saved games exist
		DirectoryInfo info = new DirectoryInfo(Application.persistentDataPath);
		// Only .xml files count as saves; each thumbnail is expected beside its save as a .png
		// with the same name.
		FileInfo [] files = info.GetFiles("*.xml");//Strip any other files

		//order the list by newest last modified to older
		for(int x = 0; x < files.Length; x++)
		{
			// Position x is compared with every later file and swapped whenever the later one is
			// newer, so the array ends up newest first.
			for(int y = 1; y < files.Length - x; y++)
			{
				if (files[x].LastWriteTime < files[x + y].LastWriteTime)
				{
					FileInfo temp = files[x];
					files[x] = files[x + y];
					files[x + y] = temp;
				}
			}
		}

		for (int i = 0; i < files.Length; i++)
		{
			string saveName = files[i].Name.Replace(".xml",string.Empty);
			UIListItemContainer newItem = MakeListItem(saveName, null);
			m_SavedGameList.AddItem(newItem);

			// Spaces become %20 in the file URL, so "My Save" loads
			// persistentDataPath/My%20Save.png.
			string picName = "file:///" + Application.persistentDataPath + "/" + saveName.Replace(" ", "%20") + ".png";
			WWW www = new WWW(picName);
			m_SaveImageList.Add(www);
		}
	}

	/// <summary>
	/// Clears any previous highlight, highlights the pressed item and copies its save name into the
	/// field, resetting the text's local position to zero.
	/// </summary>
	private void SelectSavedGame(IUIObject obj)
	{
		ResetSelection();

		UIRadioBtn btn = (UIRadioBtn)obj;
		m_SelectedItem = btn;
		m_SelectedItem.Color = m_SelectedColor;	
		m_SaveNameInput.gameObject.GetComponentInChildren<SpriteText>().gameObject.transform.localPosition = Vector3.zero;
		m_SaveNameInput.Text = (string)obj.Data;
		m_DefaultText = false;
		m_FirstShowSave = false;
	}

	private void ResetSelection()
	{
		if(m_SelectedItem != null)
		{
			// Unsets the radio value and restores the transparent colour.
			m_SelectedItem.Value = false;
			m_SelectedItem.Color = m_NormalColor;
			m_SelectedItem = null;
		}
	}

	public void ShowForSave()
	{
		m_TitleSave.SetActive(true);
		m_TitleLoad.SetActive(false);
		m_SaveButton.SetActive(true);
		m_LoadButton.SetActive(false);
		m_SaveNameInput.controlIsEnabled = true;
		
		// With no earlier save, the field shows the localized placeholder, and Save refuses it
		// until the player edits the name.
		if(m_LastSaveName == string.Empty)
		{
			m_SaveNameInput.Text = Localization.GetLocalizedString(StringTable.FindIndexByKey("GUI_TITLE_NEW_SAVED_GAME", "LOCALIZED_STRINGS"), 1);
			m_DefaultText = true;
		}
		else
		{
			m_SaveNameInput.Text = m_LastSaveName;
		}

		m_SavedGameList.ScrollListTo(0);

		// Makes the next focus clear the field even when it holds the last save name.
		m_FirstShowSave = true;
	}

	public void ShowForLoad()
	{
		m_TitleLoad.SetActive(true);
		m_TitleSave.SetActive(false);
		m_LoadButton.SetActive(true);
		m_SaveButton.SetActive(false);
		// Loading disables the name field and shows a localized title in it instead.
		m_SaveNameInput.controlIsEnabled = false;
		m_SaveNameInput.Text = Localization.GetLocalizedString(StringTable.FindIndexByKey("GUI_TITLE_CONTINUE_GAME", "LOCALIZED_STRINGS"), 1);
		m_SavedGameList.ScrollListTo(0);
	}

	private void Save()
	{
		// Rejects an empty name and the untouched placeholder; the capture happens at end of
		// frame, while the hide is requested immediately.
		if(m_SaveNameInput.Text != string.Empty && !m_DefaultText)
		{
			StartCoroutine(SaveWithImage(m_SaveNameInput.Text));
			m_LastSaveName = m_SaveNameInput.Text;

			m_Panel.Hide();
		}
	}

	private bool SaveExists(string saveName)
	{
		if(saveName != string.Empty)
		{
			for(int i = 0; i < m_SavedGameList.Count; i++)
			{
				// An entry matches when CompareTo against its text returns 0.
				if(m_SavedGameList.GetItem(i).Text.CompareTo(saveName) == 0)
				{
					return true;
				}                
			}     
		}
		       
		return false;
	}

	private void ConfirmLoad()
	{
		// Outside a game scene the load runs without asking.
		if(GameManager.GetInstance().IsCurrentSceneInGame())
		{
			if(m_SelectedItem != null)
			{
				m_ConfirmationBox.SetQuestionText(Localization.GetLocalizedString(StringTable.FindIndexByKey("GUI_CONFIRM_LOAD", "LOCALIZED_STRINGS"), 1));
				m_ConfirmationBox.SetButton1Text(Localization.GetLocalizedString(StringTable.FindIndexByKey("GUI_BTN_YES", "LOCALIZED_STRINGS"), 1));
				m_ConfirmationBox.SetButton2Text(Localization.GetLocalizedString(StringTable.FindIndexByKey("GUI_BTN_NO", "LOCALIZED_STRINGS"), 1));
				m_ConfirmationBox.Show();
				
				m_ConfirmationState = eConfirmationState.ConfirmLoad;
			}
		}
		else
		{
			Load();
		}
	}
	
	private void Load()
	{
		// Only records the save and sets the flag; TransitionEndDelegate performs the load when
		// the dismiss transition ends.
		if(m_SelectedItem != null)
		{
			m_LastSaveName = m_SelectedItem.Data.ToString();
			m_LoadSavedGame = true;
			m_Panel.Hide();
		}
	}

	private void ConfirmDelete()
	{
		if(m_SelectedItem != null)
		{
			m_ConfirmationBox.SetQuestionText(Localization.GetLocalizedString(StringTable.FindIndexByKey("GUI_CONFIRM_DELETE", "LOCALIZED_STRINGS"), 1));
			m_ConfirmationBox.SetButton1Text(Localization.GetLocalizedString(StringTable.FindIndexByKey("GUI_BTN_YES", "LOCALIZED_STRINGS"), 1));
			m_ConfirmationBox.SetButton2Text(Localization.GetLocalizedString(StringTable.FindIndexByKey("GUI_BTN_NO", "LOCALIZED_STRINGS"), 1));
			m_ConfirmationBox.Show();

			m_ConfirmationState = eConfirmationState.ConfirmDelete;
		}
	}

	private void Delete()
	{
		if(m_SelectedItem != null)
		{
			// After GameManager removes the save, the selected button's parent container is found
			// in the list and removed together with the image request at the same index.
			GameManager.GetInstance().DeleteSavedGame(m_SelectedItem.Data.ToString());
			
			UIListItemContainer lic = m_SelectedItem.gameObject.transform.parent.GetComponent<UIListItemContainer>(); 
			for(int i = 0; i < m_SavedGameList.Count; i++)
			{			
				if((UIListItemContainer)m_SavedGameList.GetItem(i) == lic)
				{
					m_SavedGameList.RemoveItem(i, true);
					m_SaveImageList[i].Dispose();
					m_SaveImageList.RemoveAt(i);
					break;
				}                
			} 

			m_SelectedItem = null;
			m_SaveNameInput.Text = string.Empty;
		}
		
		
	}

	public void Cancel()
	{
		m_Panel.Hide();
	}

	private IEnumerator SaveWithImage(string saveName)
	{
		m_SaveCamera.enabled = true;

		// Width is fixed at 128 pixels and height keeps the screen's aspect: at 1920 by 1080 the
		// scale is 128/1920 and h is 72.
		int w = 128;
		float scale = (float)w / (float)Screen.width;
		int h = (int)((float)Screen.height * scale);
		
		// Make sure the render texture for the render and the read pixels have the same size 
		// The render texture needs a depth of 24
		m_SaveCamera.targetTexture = new RenderTexture(w, h, 24);
		
		// This is so we don't see a flicker of this partially rendered
		yield return new WaitForEndOfFrame(); 
		
		// Set the render pipeline to render into the render texture we created
		RenderTexture rt = m_SaveCamera.targetTexture; 
		// ReadPixels reads from the active render texture, so this must be set before reading and
		// cleared afterwards.
		RenderTexture.active = rt; 
		
		// This is the new texture for the image
		var saveImage = new Texture2D(rt.width, rt.height, TextureFormat.RGB24, false);
		
		// Read from the screen into a texture via the render pipeline
		saveImage.ReadPixels(new Rect(0, 0, rt.width, rt.height), 0, 0);
		
		// Release the render texture
		RenderTexture.active = null;
		// The render texture is destroyed and detached, so each save allocates a new one.
		Destroy(rt);
		m_SaveCamera.targetTexture = null;
		
		m_SaveCamera.enabled = false;
		
		GameManager.GetInstance().SaveGame(saveName, saveImage);

		//add to list
		UIListItemContainer lic = MakeListItem(saveName, saveImage);
		
		//create www for the image		
		string picName = "file:///" + Application.persistentDataPath + "/" + saveName.Replace(" ", "%20") + ".png";
		// A request is created even though the item already has its image, so the two lists stay
		// the same length.
		WWW www = new WWW(picName);

		//add to the top of the list

		if(m_SavedGameList.Count == 0)
		{
			m_SavedGameList.AddItem(lic);
			m_SaveImageList.Add(www);
		}
		else
		{
			/*Remove any other matching games */
			for(int i = 0; i < m_SavedGameList.Count; i++)
			{
				// Any entry with the same name is removed along with its image request before the
				// new save is added.
				if(m_SavedGameList.GetItem(i).Text.CompareTo(saveName) == 0)
				{
					m_SavedGameList.RemoveItem(i, true);
					m_SaveImageList[i].Dispose();
					m_SaveImageList.RemoveAt(i);
				}
			}	
	
			// The new save goes to index 0 in both lists, matching the newest-first order.
			m_SavedGameList.InsertItem(lic, 0);
			m_SaveImageList.Insert(0, www);
		}
	}
}
