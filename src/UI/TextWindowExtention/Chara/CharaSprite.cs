/*
 * Serializable holder for one character's body and face sprites and a point tag. Its properties
 * show or hide each sprite's object and swap its Sprite, and GetPointTag exposes the serialized
 * point string.
 */
using System;
using UnityEngine;

namespace UI.TextWindowExtention.Chara
{
    [Serializable]
    public class CharaSprite
    {
        public bool IsImgActive
        {
            get
            {
                // Reads activeSelf, so this reports the object's own flag and can be true while a
                // parent is inactive.
                return img.cachedGameObject.activeSelf;
            }
            set
            {
                img.SetActive(value);
            }
        }
        public bool IsFaceActive
        {
            get
            {
                return face.cachedGameObject.activeSelf;
            }
            set
            {
                face.SetActive(value);
            }
        }
        public string GetPointTag
        {
            get
            {
                return point;
            }
        }
        public Sprite SetImgSprite
        {
            set
            {
                img.sprite2D = value;
            }
        }
        public Sprite SetFaceSprite
        {
            set
            {
                face.sprite2D = value;
            }
        }
        [SerializeField]
        private string point;
        [SerializeField]
        private UI2DSprite img;
        [SerializeField]
        private UI2DSprite face;
    }
}
