/*
 * Fills the character slots of the text window. Show finds the first slot whose point tag equals
 * the entry's point, turns its image on and sets the character sprite from the asset's chara data.
 * It shows a face sprite only when a face tag is given. With no matching slot nothing changes, and
 * AllDisable hides every slot's image.
 */
using System.Collections.Generic;
using System.Linq;
using UI.TextWindowExtention.Chara;
using UnityEngine;

namespace UI
{
	/// <summary>
	/// UITextWindowChara.
	/// </summary>
	public class UITextWindowChara : MonoBehaviour
	{
		[SerializeField]
		private List<CharaSprite> charas;

		/// <summary>
		/// Alls the disable.
		/// </summary>
		public void AllDisable()
		{
			charas.ForEach(chara => chara.IsImgActive = false);
		}

		/// <summary>
		/// Show the specified textasset and dataobj.
		/// </summary>
		/// <param name="textasset">Textasset.</param>
		/// <param name="dataobj">Dataobj.</param>
		public void Show(EscapeSystem.TextDataAsset textasset, EscapeSystem.TextDataAsset.DataObj dataobj)
		{
			CharaSprite chara = charas.Where(sprite => sprite.GetPointTag == dataobj.point).FirstOrDefault();
			if (chara != null)
			{
				chara.IsImgActive = true;

				EscapeSystem.TextDataAsset.TextureData textdata = textasset.GetCharaData(dataobj.charatag);
				chara.SetImgSprite = textdata.chara;
				chara.IsFaceActive = !string.IsNullOrEmpty(dataobj.facetag);
				if (chara.IsFaceActive)
				{
					chara.SetFaceSprite = textdata.GetFaceSprite(dataobj.facetag);
				}
			}
		}
	}
}
