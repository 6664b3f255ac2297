/*
 * Runs a user-selection screen. On start it sizes the panels from the screen, creates one prefab
 * card per stored user and lays the cards out in a horizontal strip, 306 units per card. Creating
 * a user checks the typed name, builds a UserInfo with zero grades and unachieved entries for
 * twelve game items, then saves and registers it before adding a card. Opening the create panel or
 * delete mode goes through a question window: ShowQuestion stores a tag and SubmitQuestion acts on
 * it once the answer is correct. The enums after the class are shared program-wide.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using Object = UnityEngine.Object;

[Serializable]
public class UserUI:MonoBehaviour
{
	public InputField UserNameText;
	public InputField Result;
	public RectTransform CreateWindow;
	public RectTransform UserView;
	public RectTransform UserBox;
	public RectTransform btnGroup;
	public GameObject BtnNewUser;
	public GameObject BtnCloseNew;
	public GameObject BtnDelUser;
	public GameObject BtnUserOK;
	public GameObject NewUserUI;
	public GameObject ErrMsgObj;
	public Text ErrMsgText;
	public UserInfo Userinfo;
	public QuestionUI Questionwin;
	public Text CreatTipInfo;


	private string UserName;
	private string UserId;
	/// <summary>
	/// Cards in creation order; ShowUser, ShowDelete and DeleteUser all read it, and it stays null
	/// until the first card is added.
	/// </summary>
	private List<UserItem> _UserItems;
	private GameObject usrPrefab;
	private GameObject userIns;
	private int userCount;
	private UsrConfig usrcfg;
	private UserItem usrItem;
	private float usrBoxwidth;
	private Vector3 tmpPos;
	/// <summary>
	/// Left x of the first card, which centres the strip when it fits the view.
	/// </summary>
	private Vector3 itemStartpos;
	private bool isScroll;
	private string btnTag;
	private int num1;
	private int num2;
	private int num3;
	private int result;

	void Start()
	{
		try
		{
			// Order matters: initPlace sets UserView.sizeDelta, which initUserBox reads, and
			// usrPrefab must be loaded before InitUser instantiates cards.
			CreatTipInfo.text = Global.instance.GetLanguageValue("101001");
			initPlace();
			usrPrefab = ImageTool.GetTransfrom("User");
			InitUser();
			ShowUser();
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
		}
	}
	void Update()
	{
		try
		{
			// Polled every frame; on Android a Cancel input quits the app. The test is equality,
			// so a combined flag value would not match.
			if (Global.instance.deviceType == DeviceType.Andriod)
			{
				if (InputCommand.Andriod.InputFlag == enum_InputCommand.Cancel)
				{
					Application.Quit();
				}
			}
	
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
		}
	}
	private void initPlace()
	{
		try
		{
			// Example: a 1280x720 UI screen gives a 1180x620 create window and a 1130x500 user
			// view.
			CreateWindow.sizeDelta=new Vector2(ImageTool.UIScreen.x-100f,ImageTool.UIScreen.y-100f);
			UserView.sizeDelta=new Vector2(ImageTool.UIScreen.x-150f,500f);
			btnGroup.anchoredPosition3D=new Vector3(CreateWindow.sizeDelta.x*0.5f-btnGroup.sizeDelta.x*0.65f,CreateWindow.sizeDelta.y*0.5f-btnGroup.sizeDelta.y*0.5f-50f);
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
		}
	}
	/// <summary>
	/// Adds a card without placing it; ShowUser assigns every card's position afterwards.
	/// </summary>
	private void addUsrItem(string usrname,string usrid,Vector3 pos)
	{
		try
		{
			if(_UserItems==null)
			{
				_UserItems=new List<UserItem>();
			}
			userIns = Object.Instantiate (usrPrefab);
			usrItem = userIns.GetComponent<UserItem> ();
			usrItem.gameObject.SetActive (true);
			usrItem.Trans.SetParent (UserBox);
			// Scale is reset after parenting so the card keeps unit size under UserBox.
			usrItem.Trans.localScale = Vector3.one;
			usrItem.SetUserInfo (usrname, usrid);
			_UserItems.Add (usrItem);
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
		}
	}
	private void initUserBox()
	{
		try
		{
			// Example with a 1130-wide view: 3 users need 918, which fits, so the box stays 1130
			// wide and starts at (1130-918)/2 = 106. 4 users need 1224, so it scrolls: the box is
			// 1224 wide, starts at 0 and is shifted to x = -1224.
			userCount=Global.instance.Sysinfo.SysCfg.Users.Count;
			isScroll=userCount*306>UserView.sizeDelta.x;
			usrBoxwidth=isScroll?userCount*306:UserView.sizeDelta.x;
			itemStartpos=isScroll?Vector3.zero:new Vector3((UserView.sizeDelta.x-Global.instance.Sysinfo.SysCfg.Users.Count*306)*0.5f,0f,0f);
			if(isScroll)
			{
				UserBox.anchoredPosition3D=new Vector3(-userCount*306,250f,0f);
			}
			else
			{
				UserBox.anchoredPosition3D=new Vector3(0f,250f,0f);
			}
			UserBox.sizeDelta=new Vector2(usrBoxwidth,500f);
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
		}
	}

	/// <summary>
	/// Rejects a trimmed name that already belongs to a user before rejecting an empty one. Each
	/// failure shows a localized message; an exception also counts as failure.
	/// </summary>
	private  bool check()
	{
		try
		{
			if(Global.instance.GetUser(UserNameText.text.Trim())!=null)
			{
				ErrMsgObj.SetActive(true);
				ErrMsgText.text=Global.instance.GetLanguageValue("101004");
				return false;
			}
			if(string.IsNullOrEmpty(UserNameText.text.Trim()))
			{
				ErrMsgObj.SetActive(true);
				ErrMsgText.text=Global.instance.GetLanguageValue("101003");
				return false;
			}
			return true;
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
			return false;
		}
	}


	public void InitUser()
	{
		try
		{
			// With no stored users the screen forces creation. ShowCreate runs first because it
			// clears the name and shows the close button; the default name and the hidden close
			// button are set after it so they are not undone.
			if(Global.instance.Sysinfo.SysCfg.Users==null||Global.instance.Sysinfo.SysCfg.Users.Count<=0)
			{
				BtnNewUser.SetActive(false);
				BtnDelUser.SetActive(false);
				BtnUserOK.SetActive(false);
				ShowCreate(true);
				UserNameText.text="Sara";
				BtnCloseNew.SetActive(false);
				return;
			}
			for(int i=0,max=Global.instance.Sysinfo.SysCfg.Users.Count;i<max;i++)
			{
				usrcfg=Global.instance.Sysinfo.SysCfg.Users[i];
				addUsrItem(usrcfg.UserName,usrcfg.UserId,tmpPos);
			}
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
		}
	}
	public void ShowUser()
	{
		try
		{
			// With no cards there is nothing to lay out, and initUserBox is skipped.
			if(_UserItems==null||_UserItems.Count<=0)
			{
				return;
			}
			initUserBox();
			for(int i=0,max=_UserItems.Count;i<max;i++)
			{
				// Card i sits at start + i*306, e.g. the third card at 106 + 612 = 718 in the
				// 3-user example.
				tmpPos=itemStartpos+new Vector3(i*306,0f,0f);
				_UserItems[i].Trans.anchoredPosition3D=tmpPos;
			}
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
		}
	}
	public void CreateUser()
	{
		try
		{
			// Invalid names leave the panel open with the error message showing.
			if(!check())
			{
				return;
			}
			ErrMsgObj.SetActive(false);
			UserName=UserNameText.text.Trim();
			UserId=Guid.NewGuid().ToString();
			Userinfo=new UserInfo(UserName,UserId);
			Userinfo.SetGrade(enum_GameItem.MfdJM,0);
			Userinfo.SetGrade(enum_GameItem.MfdDBC,0);
			Userinfo.SetGrade(enum_GameItem.MfdXHC,0);
			Userinfo.SetGrade(enum_GameItem.KldKLXW,0);
			Userinfo.SetGrade(enum_GameItem.KldZMC,0);
			Userinfo.SetGrade(enum_GameItem.KldFP,0);
			Userinfo.SetGrade(enum_GameItem.DfcQQB,0);
			Userinfo.SetGrade(enum_GameItem.DfcMTT,0);
			Userinfo.SetGrade(enum_GameItem.DfcTLQ,0);
			Userinfo.SetGrade(enum_GameItem.SzjlSZJJF,0);
			Userinfo.SetGrade(enum_GameItem.SzjlSZTK,0);
			Userinfo.SetGrade(enum_GameItem.SzjlSZZH,0);
			// Each game's AchInfo entries are added as not yet achieved, one loop per game item.
			for(int i=0,max=Global.instance.Sysinfo.Gamejm.AchInfo.Length;i<max;i++)
			{
				Userinfo.SetAchievementItem(enum_GameItem.MfdJM,Global.instance.Sysinfo.Gamejm.AchInfo[i],false);
			}
			for(int i=0,max=Global.instance.Sysinfo.Gamedbc.AchInfo.Length;i<max;i++)
			{
				Userinfo.SetAchievementItem(enum_GameItem.MfdDBC,Global.instance.Sysinfo.Gamedbc.AchInfo[i],false);
			}
			for(int i=0,max=Global.instance.Sysinfo.Gamexhc.AchInfo.Length;i<max;i++)
			{
				Userinfo.SetAchievementItem(enum_GameItem.MfdXHC,Global.instance.Sysinfo.Gamexhc.AchInfo[i],false);
			}
			for(int i=0,max=Global.instance.Sysinfo.Gameklxw.AchInfo.Length;i<max;i++)
			{
				Userinfo.SetAchievementItem(enum_GameItem.KldKLXW,Global.instance.Sysinfo.Gameklxw.AchInfo[i],false);
			}
			for(int i=0,max=Global.instance.Sysinfo.Gamezmc.AchInfo.Length;i<max;i++)
			{
				Userinfo.SetAchievementItem(enum_GameItem.KldZMC,Global.instance.Sysinfo.Gamezmc.AchInfo[i],false);
			}
			for(int i=0,max=Global.instance.Sysinfo.Gamefp.AchInfo.Length;i<max;i++)
			{
				Userinfo.SetAchievementItem(enum_GameItem.KldFP,Global.instance.Sysinfo.Gamefp.AchInfo[i],false);
			}
			for(int i=0,max=Global.instance.Sysinfo.Gameqqb.AchInfo.Length;i<max;i++)
			{
				Userinfo.SetAchievementItem(enum_GameItem.DfcQQB,Global.instance.Sysinfo.Gameqqb.AchInfo[i],false);
			}
			for(int i=0,max=Global.instance.Sysinfo.Gamemtt.AchInfo.Length;i<max;i++)
			{
				Userinfo.SetAchievementItem(enum_GameItem.DfcMTT,Global.instance.Sysinfo.Gamemtt.AchInfo[i],false);
			}
			for(int i=0,max=Global.instance.Sysinfo.Gametlq.AchInfo.Length;i<max;i++)
			{
				Userinfo.SetAchievementItem(enum_GameItem.DfcTLQ,Global.instance.Sysinfo.Gametlq.AchInfo[i],false);
			}
			for(int i=0,max=Global.instance.Sysinfo.Gameszjjf.AchInfo.Length;i<max;i++)
			{
				Userinfo.SetAchievementItem(enum_GameItem.SzjlSZJJF,Global.instance.Sysinfo.Gameszjjf.AchInfo[i],false);
			}
			for(int i=0,max=Global.instance.Sysinfo.Gamesztk.AchInfo.Length;i<max;i++)
			{
				Userinfo.SetAchievementItem(enum_GameItem.SzjlSZTK,Global.instance.Sysinfo.Gamesztk.AchInfo[i],false);
			}
			for(int i=0,max=Global.instance.Sysinfo.Gameszzh.AchInfo.Length;i<max;i++)
			{
				Userinfo.SetAchievementItem(enum_GameItem.SzjlSZZH,Global.instance.Sysinfo.Gameszzh.AchInfo[i],false);
			}

			// Global.AddUser must run before ShowUser because initUserBox sizes the box from the
			// configured user count, which must already include the new user.
			Userinfo.SaveUser();
			Global.instance.AddUser(UserName,UserId);
			addUsrItem(UserName,UserId,tmpPos);
			ShowUser();
			ShowCreate(false);
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
		}
	}

	/// <summary>
	/// A card is removed only when both name and id match. It returns straight after RemoveAt
	/// because the loop bound was captured before the list shrank.
	/// </summary>
	public void DeleteUser(string username,string usrid)
	{
		try
		{
			if(_UserItems==null)
			{
				return;
			}
			for(int i=0,max=_UserItems.Count;i<max;i++)
			{
				if(_UserItems[i].UserName==username&&_UserItems[i].UserId==usrid)
				{
					Global.instance.DelUser(_UserItems[i].UserName,_UserItems[i].UserId);
					Destroy(_UserItems[i].gameObject);
					_UserItems.RemoveAt(i);
					ShowUser();
					return;
				}
			}
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
		}
	}
	/// <summary>
	/// Leaves delete mode and restores the New and Delete buttons.
	/// </summary>
	public void EditUserOK()
	{
		try
		{
			ShowDelete(false);
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
		}
	}
	/// <summary>
	/// In delete mode the New and Delete buttons hide, OK shows, and every card shows its delete
	/// button. Buttons are left untouched while no cards exist.
	/// </summary>
	public void ShowDelete(bool show)
	{
		try
		{
			if(_UserItems==null)
			{
				return;
			}
			BtnDelUser.SetActive(!show);
			BtnNewUser.SetActive(!show);
			BtnUserOK.SetActive(show);
			for(int i=0,max=_UserItems.Count;i<max;i++)
			{
				_UserItems[i].ShowDelBtn(show);
			}
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
		}
	}
	/// <summary>
	/// Each call resets the panel: the error is hidden, the name is cleared, the close button is
	/// shown and delete mode ends.
	/// </summary>
	public void ShowCreate(bool show)
	{
		try
		{
			ErrMsgObj.SetActive(false);
			UserNameText.text=string.Empty;
	
			BtnCloseNew.SetActive(true);
			ShowDelete(false);
			NewUserUI.SetActive(show);
	
		}
		catch (Exception ex)
		{
			Debug.Log(ex.Message);
		}
	}

	/// <summary>
	/// The tag is kept for SubmitQuestion. A non-empty tag opens the question window and an empty
	/// one closes it.
	/// </summary>
	public void ShowQuestion(string s)
	{
		try
		{
			btnTag= s;
			if(!string.IsNullOrEmpty(btnTag))
			{
				Questionwin.SetQuestion(true);
			}
			else
			{
				Questionwin.SetQuestion(false);
			}
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
		}
	}
	/// <summary>
	/// On a correct answer, "new" opens the create panel and "del" enters delete mode; then the tag
	/// is cleared and the window closes. On a wrong answer ShowQuestion is called again with the
	/// same tag.
	/// </summary>
	public void SubmitQuestion()
	{
		try
		{
			if(Questionwin.IsCorrect())
			{
				if(btnTag=="new")
				{
					ShowCreate(true);
				}
				else if(btnTag=="del")
				{
					ShowDelete(true);
				}

				ShowQuestion(string.Empty);
			}
			else
			{
				ShowQuestion(btnTag);
			}
	
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.Message);
		}
	}
}
/// <summary>
/// Win is 0 and the others count up from it, so Andriod is 1.
/// </summary>
public enum DeviceType
{
	Win=0,
	Andriod,
	AndriodTV,
	Iphone,
	WP,
	OSX,
	BlackBerry,
	Tizen,
	Other
}
public enum enum_Calculation
{
	None,//空
	Count,//计数
	Addition,//加法
	Subtraction,//减法
	Multiplication,//乘法
	Division,//除法
	CalAddAndSub,
}
public enum enum_Game
{
	MFD,
	DFC,
	KLD,
	SZJL,
	/// <summary>
	/// NONE sits at -999, away from the game values 0 to 3.
	/// </summary>
	NONE=-999//空
}
/// <summary>
/// Values follow declaration order, so SzjlSZZH is 10 and SzjlSZTK is 11, the reverse of the order
/// CreateUser uses.
/// </summary>
public enum enum_GameItem
{
	MfdJM,
	MfdDBC,
	MfdXHC,
	KldKLXW,
	KldZMC,
	KldFP,
	DfcQQB,
	DfcMTT,
	DfcTLQ,
	SzjlSZJJF,
	SzjlSZZH,
	SzjlSZTK,
	/// <summary>
	/// None is -999, outside the 0 to 11 range of real items.
	/// </summary>
	None=-999//空
}
[Serializable]
public enum enum_IamgePos
{
	Backward,
	Forward,
}
[Serializable]
public enum enum_ImageMode
{
	Normal,
	OnlyText,
	OnlyItem,
	TextAndItem,
	NumAndItem,
	Num,
	NumBkAndItem,
	OnlyNum,
}
[Serializable]
public enum enum_ImgCBoxMode
{
	Normal,
	Expand,
}
/// <summary>
/// Each member holds its own bit and None is 1 rather than 0, so None can be combined with other
/// commands, e.g. None|Ok = 257.
/// </summary>
[Flags]
public enum enum_InputCommand
{
	None=1<<0,
	Left=1<<1,
	Right=1<<2,
	Up=1<<3,
	Down=1<<4,
	PressDown=1<<5,
	PressUp=1<<6,
	PressMove=1<<7,
	Ok=1<<8,
	Cancel=1<<9,
	Return=1<<10,
}
public enum enum_InputType
{
	None,
	Mouse,
	Touch,
	Keyboard,
	Gamehandle,
	TVRemote
}
public enum enum_Language
{
	zh_CN,
	en_US
}
[Serializable]
public enum enum_QueueInterval
{
	One,
	Two,
	Even2,
	Odd2,
	JustTen,
	RandomTen,
	JustFive,
	RandomFive,
	LessTen
}
[Serializable]
public enum enum_SHUZI
{
	SHAIZI,
	SHUZI,
	ZHONGWEN
}
[Serializable]
public enum enum_SelectMode
{
	Normal,
	Down,
	Up,
	Enter,
	Exit,
	Stay,
	Click,
	Select,
}
public enum enum_SortType
{
	Asc,
	Desc,
	Random
}
