/*
 * Lists selectable areas for a small game and opens the game when MenuObject raises
 * onCreateSmallGameOK. Init should store the consumption type and game type before Start runs,
 * because Start builds the area items with them. Start also subscribes On_CreateSmallGame to that
 * event, and OnDestroy removes it. The callback hides the wait indicator and opens the catch game
 * panel for the returned type.
 */
using UnityEngine;
using Proto;

public class Panel_SelectArea : MonoBehaviour
{
	[SerializeField]
	private NGUIDraggablePanel m_Panel;
	[SerializeField]
	private GameObject m_AreaItemPrefab;
	[SerializeField]
	private NGUIGrid m_AreaGrid;
	[SerializeField]
	private XUIButton m_CanCelBtn;
	[SerializeField]
	private BoxCollider m_PanelContent;
	public ESmallGameType m_type;

	int m_consumptionType;
	void Start()
	{
		Panel_TopUI.Instance.SetBackPanel("CatchMain_Panel");
		set();
		
		MenuObject.Instance.onCreateSmallGameOK += On_CreateSmallGame;


		m_CanCelBtn.AddClickDelegate(OnCanCelDelegate);

	}

	void Update()
	{

	}

	void OnDestroy()
	{
		MenuObject.Instance.onCreateSmallGameOK -= On_CreateSmallGame;	
	}

	void On_CreateSmallGame(ESmallGameType gameType,vectorInt cardList)
	{
		PanelManagerCtrl.HideWait();

		string tGameStr = string.Empty;
		// Game types 0 and 1 share CatchGame_Panel and type 2 uses CatchGameV_Panel. Both are
		// initialised through Panel_CatchGame with the returned card list.
		if(gameType.Get() == 0 || gameType.Get() == 1)
		{
			tGameStr = "CatchGame_Panel";
		}
		else if(gameType.Get() == 2)
		{
			tGameStr = "CatchGameV_Panel";
		}

		PanelManagerCtrl.BringIn(tGameStr,SwitchType.Fade);
		PanelManagerCtrl.GetPanelComponent<Panel_CatchGame>(tGameStr).Init(gameType,cardList);

		Panel_TopUI.Instance.Hide(0.5f);
	}

	void OnCanCelDelegate(GameObject obj)
	{
		PanelManagerCtrl.BringIn("CatchMain_Panel",SwitchType.Move);
	}

	public void Init(int consumptionType,ESmallGameType tType)
	{
		m_consumptionType =consumptionType;
		m_type = tType;
	}

	public void set()
	{
		int tLevel = PlayerInfomation.Instance.MissionState/100;
		tLevel = 4;
		// Creates one area item per id from 1 to tLevel, with only the last created with isShow
		// false. Afterwards the content collider is widened to tLevel grid cells.
		for(int i=0;i<tLevel;i++)
		{
			if(i == (tLevel-1))
			{
				CreateAreaItem(i+1,false);
			}
			else
			{
				CreateAreaItem(i+1,true);
			}

		}

		m_PanelContent.size = new Vector3(m_AreaGrid.cellWidth*tLevel,m_PanelContent.size.y,m_PanelContent.size.z);

	}

	public void CreateAreaItem(int id,bool isShow)
	{
		GameObject AreaItem = Instantiate(m_AreaItemPrefab) as GameObject;
		AreaItem.name = "id:" + id;
		
		NGUIPanel tPanel = AreaItem.GetComponent<NGUIPanel>();
		Destroy(tPanel);
		
		AreaItem item = AreaItem.GetComponent<AreaItem>();

		LevelData tLevelData = null;
		// Each area's name comes from the LevelData row at id times 10, so area 3 reads level 30.
		DataManager.Instance.LevelData.TryGetValue(id*10,out tLevelData);
		item.set(tLevelData.Name,id,m_consumptionType,isShow);

		AreaItem.transform.parent = m_AreaGrid.transform;
		AreaItem.transform.localScale = Vector3.one;
		AreaItem.transform.localPosition = Vector3.zero;

		item.SetType(m_type);
	}
	
}
