/*
 * Holds the menu's pages and their buttons, builds the file paths the program reads and writes,
 * and shows or hides the menu panel. SetUpFolderPath and GetFolderPath fill the path strings from
 * Unity's data and persistent-data folders. ForMenu and HideMenu set IsOpen together with
 * menuRect's active state, and IsForMenuContent reads IsOpen, so both report the same value. A
 * single static Instance is exposed, and only this class can set it.
 */
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Windows;

public class MenuManager : MonoBehaviour
{
	/// <summary>
	/// Backing store for Instance; only the private setter writes it.
	/// </summary>
	private static MenuManager instance;

	private List<MenuPage> pageList;
	[SerializeField]
	public MenuPage rootPage;
	[SerializeField]
	public MenuPage settingPage;
	[SerializeField]
	public MenuPage helpPage;
	[SerializeField]
	public MenuPage historyPage;
	[SerializeField]
	public MenuPage modelPage;
	[SerializeField]
	public MenuPage alarmPage;
	[SerializeField]
	public MenuPage alarmSettingPage;
	[SerializeField]
	public MenuPage tutorialPage;
	[SerializeField]
	public MenuPage licensePage;
	[SerializeField]
	private Button settingPageButton;
	[SerializeField]
	private Button helpPageButton;
	[SerializeField]
	private Button historyPageButton;
	[SerializeField]
	private Button modelPageButton;
	[SerializeField]
	private Button alarmPageButton;
	[SerializeField]
	private Button tutorialButton;
	[SerializeField]
	private Button licenseButton;

	private Tween currentTween;
	private float intervalTime;
	private float smallScale;
	private float largeScale;
	private float moveXAmount;
	private bool isMoving;
	private bool isOpen;

	private POINT menuClickPoint;
	[SerializeField]
	private RectTransform menuRect;
	[SerializeField]
	private LayerMask layerMaskDesktop;
	[SerializeField]
	private Transform menuCube;
	public LayerMask uiLayerMask;

	/// <summary>
	/// Created when the component is constructed, so it holds an instance before Awake runs.
	/// </summary>
	public SaveData saveData = new SaveData();
	public string saveOptionPath;
	public string pathCurrent;
	public string restPathCurrent;
	public string sysFolderItemName;
	public string ModPath;
	public GameObject kuttuki;
	public GameObject nadenade;
	public Button defaultButton;
	public Button modListUpdateButton;
	public MessageManager messageManager = new MessageManager();
	public FileComparer fileComparer = new FileComparer();

	/// <summary>
	/// Set while the drawer is open.
	/// </summary>
	public bool IsOpenDarger;

	/// <summary>
	/// True while the menu's content is shown.
	/// </summary>
	public bool IsForMenuContent => IsOpen;

	public static MenuManager Instance
	{
		get
		{
			return instance;
		}
		private set
		{
			instance = value;
		}
	}

	/// <summary>
	/// Changed only through ForMenu and HideMenu, which keep it in step with menuRect's active
	/// state.
	/// </summary>
	public bool IsOpen
	{
		get
		{
			return isOpen;
		}
		private set
		{
			isOpen = value;
		}
	}

	private void Awake()
	{
	}

	private void OnApplicationFocus(bool focus)
	{
	}

	private void Update()
	{
	}

	public void UpdateMenu()
	{
	}

	public void SetMenuPoint(POINT point)
	{
	}

	private void UpdateMenuPosition()
	{
	}

	private Vector2 MoveAndResizeRect(Vector3[] moveCorners, Vector3[] frameCorners)
	{
		return default;
	}

	private Vector3[] GetColliderCorners(Collider collider)
	{
		return default;
	}

	private Vector3[] GetScreenCorners(float zOffset)
	{
		return default;
	}

	private void SlideInPage(MenuPage page, float xAmount)
	{
	}

	private void SlideOutPage(MenuPage page, float xAmount)
	{
	}

	private void InitPage(MenuPage page)
	{
	}

	private void ClosePage(MenuPage page)
	{
	}

	public void CloseMenu()
	{
	}

	public void OpenRootPage()
	{
	}

	public void OpenPage(MenuPage nextPage, Vector2 sizeDelta)
	{
	}

	public void OpenPage(MenuPage nextPage)
	{
	}

	public void BackPage()
	{
	}

	public void OnClickHelpButton()
	{
	}

	/// <summary>
	/// The sys model's folder and file, and the settings file.
	/// </summary>
	public void SetUpFolderPath()
	{
		// Resolves to a VRM/sys folder beside the data folder. For example, a dataPath of
		// C:/Game/Game_Data gives C:/Game/VRM/sys.
		pathCurrent = Application.dataPath + "/../VRM/sys";
		// Takes the bare file name of the first .vrm file that GetFiles lists. An empty folder
		// throws IndexOutOfRangeException and a missing folder throws DirectoryNotFoundException.
		// When there are several files, the one chosen follows the listing order.
		sysFolderItemName = Path.GetFileName(Directory.GetFiles(pathCurrent, "*.vrm")[0]);
		// Options are kept as option.json in Unity's per-user persistent data folder rather than
		// beside the executable.
		saveOptionPath = Application.persistentDataPath + "/option.json";
	}

	/// <summary>
	/// The folder the user's mods are read from.
	/// </summary>
	public void GetFolderPath()
	{
		// Only builds the string; nothing here checks for or creates the BUNDLES folder.
		ModPath = Application.persistentDataPath + "/BUNDLES";
	}

	/// <summary>
	/// 魔除け（無限切断機能）の設定. What it sets is not in the sources, so it sets nothing.
	/// </summary>
	public void SetUpNoCutSetting()
	{
	}

	/// <summary>
	/// Opens the menu.
	/// </summary>
	public void ForMenu()
	{
		IsOpen = true;
		// menuRect must be assigned in the Inspector; otherwise this line throws after IsOpen is
		// already true.
		menuRect.gameObject.SetActive(true);
	}

	public void HideMenu()
	{
		IsOpen = false;
		// Same order as ForMenu: IsOpen turns false first, so it reads false even if deactivating
		// menuRect throws.
		menuRect.gameObject.SetActive(false);
	}
}
