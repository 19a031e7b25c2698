/*
 * Keeps the Game scene's inventory as a list of item names whose order is the slot order, and
 * mirrors it onto a fixed row of icon objects and onto GameManager's selection backgrounds. Awake
 * records each icon's position and hides every icon. getItemCommon appends an item and shows the
 * next icon; costItemCommon removes an item and moves each later icon's sprite, button and
 * selection one slot forward. Each icon button sends its own slot number and item name, so
 * setIconBtn runs again for every slot whose item changes. One zoomed item at a time lives under
 * GameManager.goTopObj.
 */
using System.Collections.Generic;
using MyLib;
using UnityEngine;

/// <summary>
/// Inventory of the Game scene, on the same object as GameManager. Items fill the slots in the
/// order they are got; slot numbers given to and returned from callers are 1-based.
/// </summary>
public class ItemManager : MonoBehaviour
{
	// アイテム欄の位置（スロット順）
	public static Vector3[] v3ArrIconPosition;

	// アイテム欄のアイコン（スロット番号-1）。スプライト名 itemicon_itemN
	public GameObject[] goArrItemIcon;
	// 拡大中のアイテム（なければnull）
	[System.NonSerialized]
	public GameObject goZmItem;
	// 最後に拡大したアイテム名 itemN
	[System.NonSerialized]
	public string sCorrentZmUpItem;
	// 選択中のスロット番号（1始まりの文字列）、未選択はnull
	[System.NonSerialized]
	public string strBeforeChoiceItem;
	// 拡大アイテムの詳細会話中
	[System.NonSerialized]
	public bool bItemIconZmDatailTalk;

	private GameManager GC_GameManager;
	// 所持アイテム名（スロット順）
	private List<string> listHaveItem = new List<string>();
	// スロットごとの選択状態（スロット番号-1）
	private bool[] bArrItemChoice;

	void Awake()
	{
		GC_GameManager = gameObject.GetComponent<GameManager>();
		// Static, so every ItemManager shares it, and each Awake replaces it with the icons'
		// starting positions.
		v3ArrIconPosition = new Vector3[goArrItemIcon.Length];
		bArrItemChoice = new bool[goArrItemIcon.Length];
		for (int i = 0; i < goArrItemIcon.Length; i++)
		{
			v3ArrIconPosition[i] = goArrItemIcon[i].transform.localPosition;
			// 空きスロットは非表示
			goArrItemIcon[i].SetActive(false);
		}
		setAllItemIconBgChoiceoff();
	}

	//========================== 取得・消費 ==========================
	// 次の空きスロットに追加（bOptionは呼び出し側互換用、未使用）
	public void getItemCommon(string strItemName, bool bOption = false)
	{
		listHaveItem.Add(strItemName);
		// The count after adding is the new slot number: holding two items, a third goes to slot
		// 3, which is icon index 2. Callers must hold fewer items than there are icons.
		int iSlot = listHaveItem.Count;
		goArrItemIcon[iSlot - 1].GetComponent<UISprite>().spriteName = "itemicon_" + strItemName;
		setIconBtn(iSlot);
		goArrItemIcon[iSlot - 1].SetActive(true);
	}
	// 所持から外し、後ろのアイテムを前へ詰める
	public void costItemCommon(string strItemName)
	{
		int iSlot = chkTargetItemNum(strItemName);
		if (iSlot == 0)
		{
			return;
		}
		// Trace: holding a, b, c and spending b gives iSlot 2 and iLast 3. c's sprite moves to
		// icon index 1, its button is rebuilt for slot 2, and icon index 2 is hidden.
		int iLast = listHaveItem.Count;
		listHaveItem.RemoveAt(iSlot - 1);
		for (int i = iSlot; i < iLast; i++)
		{
			// 変更済みのアイコン（_2など）もそのまま詰める
			goArrItemIcon[i - 1].GetComponent<UISprite>().spriteName = goArrItemIcon[i].GetComponent<UISprite>().spriteName;
			// setIconBtn reads the list after RemoveAt, so the moved button names the item that is
			// now in slot i.
			setIconBtn(i);
		}
		goArrItemIcon[iLast - 1].SetActive(false);

		// 選択状態もアイテムと一緒に詰める（消費したアイテムの選択は外す）
		for (int i = iSlot; i <= iLast; i++)
		{
			bool bChoice = (i < iLast) && bArrItemChoice[i];
			bArrItemChoice[i - 1] = bChoice;
			GC_GameManager.goArrItemSelectBg[i - 1].SetActive(bChoice);
		}
		if (strBeforeChoiceItem != null)
		{
			// A selected slot 3 becomes "2" after slot 2 is spent; spending the selected slot
			// itself clears the selection.
			int iChoice = int.Parse(strBeforeChoiceItem);
			if (iChoice == iSlot)
			{
				strBeforeChoiceItem = null;
			}
			else if (iChoice > iSlot)
			{
				strBeforeChoiceItem = (iChoice - 1).ToString();
			}
		}
	}
	// アイコンのスプライト変更
	public void changeItemIcon(string strItemName, string strSpriteName)
	{
		// The item must be held: for a missing name, chkTargetItemNum is 0 and the index becomes
		// -1.
		goArrItemIcon[chkTargetItemNum(strItemName) - 1].GetComponent<UISprite>().spriteName = strSpriteName;
	}
	// アイコンを押すと ctrlItemChoice(["スロット番号","itemN"])
	private void setIconBtn(int iSlot)
	{
		MyMethod.setBm(ref goArrItemIcon[iSlot - 1], "ctrlItemChoice", MyDT.EnumBtnTarget.SceneManager, new string[] { iSlot.ToString(), listHaveItem[iSlot - 1] });
	}

	//========================== 確認 ==========================
	// このアイテムのスロットが選択中か
	public bool chkTargetItemChoice(string strItemName)
	{
		int iSlot = chkTargetItemNum(strItemName);
		return iSlot != 0 && bArrItemChoice[iSlot - 1];
	}
	// 所持しているか
	public bool chkTargetItemHave(string strItemName)
	{
		return listHaveItem.Contains(strItemName);
	}
	// スロット番号（1始まり）、持っていなければ0
	public int chkTargetItemNum(string strItemName)
	{
		// IndexOf gives -1 for a missing name, hence 0. With a name held twice, only the first
		// slot is found.
		return listHaveItem.IndexOf(strItemName) + 1;
	}

	//========================== 選択表示 ==========================
	// 指定スロット（1始まりの文字列）の選択をon/off
	public void setItemChoiceOnOff(string[] strArrSlot, bool bOn)
	{
		foreach (string strSlot in strArrSlot)
		{
			setItemChoice(int.Parse(strSlot), bOn);
		}
	}
	// 指定スロット以外の選択を外す
	public void setOtherItemChoiceoff(string strSlot)
	{
		int iSlot = int.Parse(strSlot);
		for (int i = 1; i <= bArrItemChoice.Length; i++)
		{
			if (i != iSlot)
			{
				setItemChoice(i, false);
			}
		}
	}
	// すべての選択を外す
	public void setAllItemIconBgChoiceoff()
	{
		for (int i = 1; i <= bArrItemChoice.Length; i++)
		{
			setItemChoice(i, false);
		}
	}
	private void setItemChoice(int iSlot, bool bOn)
	{
		bArrItemChoice[iSlot - 1] = bOn;
		GC_GameManager.goArrItemSelectBg[iSlot - 1].SetActive(bOn);
	}

	//========================== 拡大 ==========================
	// アイテム拡大を作る（開いていれば差し替え）
	public void setZmItem(string strItemName)
	{
		// Unity's object test is false both for null and for an object that has already been
		// destroyed.
		if (goZmItem)
		{
			Destroy(goZmItem);
		}
		goZmItem = MyMethod.setInstantiate("ItemZm/" + strItemName);
		MyMethod.setParrent(ref goZmItem, ref GC_GameManager.goTopObj);
		sCorrentZmUpItem = strItemName;
		// execZmItemOut leaves goOverRay and bZmItem as they are, so whatever closes the zoom
		// resets them itself.
		GC_GameManager.goOverRay.SetActive(true);
		GC_GameManager.bZmItem = true;
	}
	// アイテム拡大を閉じる
	public void execZmItemOut()
	{
		if (goZmItem)
		{
			Destroy(goZmItem);
		}
		goZmItem = null;
	}
}
