/*
 * Runs the inventory bar, where each held item is a child slot object named by its close-up tag.
 * The slot shows a sprite named by the item picture and is tinted white or gray for usable or not.
 * Init rebuilds the slots from saved text, and every change rewrites that text through
 * SaveDataUtility. Tapping moves the Session selection flag between item tags, and a second tap on
 * the selected item opens its close-up via the manager's UpScreenManager and then runs the
 * callback given to Init.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EscapeSystem
{
	/// <summary>
	/// アイテムウィンドウの管理
	/// Each item held is a slot under this object, named by the item's tag (also the tag of its
	/// close-up), showing the item's picture. A first tap selects the item (the Session flag of
	/// its tag), a tap on the selected item opens its close-up. What is held is saved.
	/// </summary>
	public class ItemManager : MonoBehaviour
	{
		private const string SAVEKEY = "アイテム";

		private BaseGameManager manager;

		private Action<string> itemupevent;

		private bool iscoll = true;

		/// <summary>
		/// The tag of the item now selected, or null; it matches the one tag whose Session flag
		/// OnItem set true.
		/// </summary>
		private string selected;

		public void Init(BaseGameManager _manager, Action<string> _itemupevent)
		{
			manager = _manager;
			itemupevent = _itemupevent;
			// The saved text has one line per slot in the form tag, tab, picture name, tab, then
			// "1" for white or "0" for gray. For example, "key\tkey_img\t1" gives a white slot
			// named key showing key_img. A line with fewer than three fields throws.
			string saved = SaveDataUtility.GetString(SAVEKEY);
			foreach (string line in saved.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] item = line.Split('\t');
				AddSlot(item[1], item[0]).GetComponent<UI2DSprite>().color = item[2] == "1" ? Color.white : Color.gray;
			}
		}

		private List<UI2DSprite> Slots
		{
			get { return transform.GetAllChildren<UI2DSprite>(true); }
		}

		private UI2DSprite GetSlot(string upobjtag)
		{
			return Slots.FirstOrDefault(slot => slot.name == upobjtag);
		}

		private GameObject AddSlot(string itemname, string upobjtag)
		{
			GameObject slot = new GameObject(upobjtag);
			slot.layer = 5;
			slot.transform.SetParent(transform);
			// Slots sit one unit apart on x, in child order, starting at 0.
			slot.transform.localPosition = new Vector3(Slots.Count, 0f, 0f);
			// Only the sprite's name is set; it carries the picture name that Save writes and that
			// the slot was restored from.
			slot.AddComponent<UI2DSprite>().sprite2D = new Sprite { name = itemname };
			// New slots follow the current window lock from IsItemColl.
			slot.AddComponent<BoxCollider2D>().enabled = iscoll;
			return slot;
		}

		// 所持アイテムを保存 (タグ、絵、使えるか)
		private void Save()
		{
			// Writes every slot in child order in the same tab-separated form that Init reads.
			SaveDataUtility.SetString(SAVEKEY, string.Join("\n", Slots.Select(slot =>
				PublicMethod.StringBuild(slot.name, "\t", slot.sprite2D.name, "\t", slot.color == Color.white ? "1" : "0"))));
		}

		// 持っているアイテムは増えない
		public void ItemGet(string itemname, string upobjtag, bool isshow = true)
		{
			// A tag that is already held is ignored, with no sound and no save.
			if (GetSlot(upobjtag) != null)
			{
				return;
			}
			AudioController.Play("ItemGet");
			AddSlot(itemname, upobjtag);
			Save();
		}

		public void ItemUsed(params string[] upobjtags)
		{
			foreach (string upobjtag in upobjtags)
			{
				UI2DSprite slot = GetSlot(upobjtag);
				if (slot != null)
				{
					Destroy(slot.gameObject);
				}
				// The Session flag is cleared even when no slot had that tag.
				Session.SetBoolean(upobjtag, false);
				if (selected == upobjtag)
				{
					selected = null;
				}
			}
			// Repacks the remaining slots to x = 0, 1, 2 and so on, in child order.
			int i = 0;
			Slots.ForEach(slot => slot.transform.localPosition = new Vector3(i++, 0f, 0f));
			Save();
		}

		// 使える時は白、使えない時は灰色
		public void ItemuseCheck(string upobjtag, bool isuse)
		{
			UI2DSprite slot = GetSlot(upobjtag);
			if (slot != null)
			{
				slot.color = isuse ? Color.white : Color.gray;
				Save();
			}
		}

		public void ItemTexChange(string itemname, string upobjtag)
		{
			UI2DSprite slot = GetSlot(upobjtag);
			if (slot != null)
			{
				slot.sprite2D = new Sprite { name = itemname };
				Save();
			}
		}

		// アイテムウィンドウのロック
		public void IsItemColl(bool _iscoll)
		{
			iscoll = _iscoll;
			// Every slot is assumed to have a Collider2D, which AddSlot always adds.
			Slots.ForEach(slot => slot.GetComponent<Collider2D>().enabled = iscoll);
		}

		/// <summary>
		/// アイテムをタップ: 選択、選択中ならアップ表示
		/// </summary>
		public void OnItem(GameObject slot)
		{
			string upobjtag = slot.name;
			AudioController.Play("UIBtn");
			// A second tap on the selected item opens its close-up and keeps the selection.
			if (selected == upobjtag)
			{
				manager.GetUpScreen.Show(upobjtag);
				if (itemupevent != null)
				{
					itemupevent(upobjtag);
				}
				return;
			}
			// Only one item's flag is true at a time: the old selection is cleared before the new
			// one is set.
			if (selected != null)
			{
				Session.SetBoolean(selected, false);
			}
			selected = upobjtag;
			Session.SetBoolean(upobjtag, true);
		}
	}
}
