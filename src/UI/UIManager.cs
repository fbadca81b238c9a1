/*
 * Root of the UI hierarchy. Awake finds the camera, toolbar, menu, stage clear screen, text
 * window, card and option components among its children. Init calls Init on every IUIObject below
 * it, including inactive ones, and then wires the toolbar and menu buttons to the game manager and
 * to the stage clear screen.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

namespace UI
{
    public class UIManager : MonoBehaviour
    {
        [SerializeField]
        private Transform upobj_parent;

        [SerializeField]
        private bool isfps;

        public Transform GetUpobjParent { get { return upobj_parent; } }
        public UICamera GetUICamera { get; private set; }
        public UIToolBar ToolBar { get; private set; }
        public UIMenu GetMenu { get; private set; }
        public UIStageClear GetStageClear { get; private set; }
        public UITextWindow GetTextWindow { get; private set; }
        public UICard GetCard { get; private set; }
        public UIAliceOption GetOption { get; private set; }

        private void Awake()
        {
            if(GetUICamera == null)
            {
                GetUICamera = transform.GetComponentInChildren<UICamera>();
            }

            if (ToolBar == null)
            {
                ToolBar = transform.GetComponentInChildren<UIToolBar>();
            }

            if(GetMenu == null)
            {
                GetMenu = transform.GetComponentInChildren<UIMenu>();
            }

            if (GetStageClear == null)
            {
                GetStageClear = transform.GetComponentInChildren<UIStageClear>();
            }
            
            if(GetTextWindow == null)
            {
                GetTextWindow = transform.GetComponentInChildren<UITextWindow>();
            }
            
            GetCard = transform.GetComponentInChildren<UICard>();
            GetOption = transform.GetComponentInChildren<UIAliceOption>();
        }

        public void Init(BaseGameManager manager)
        {
            // Passing true includes components on inactive objects, so those are initialised too.
            List<IUIObject> iuiobjs = transform.GetComponentsInChildren<IUIObject>(true).ToList();
            iuiobjs.ForEach(delegate (IUIObject item)
            {
                item.Init(manager);
            });

            // Wiring runs after every IUIObject has had Init, so handlers are attached to objects
            // that already hold the manager.
            SetEvent(manager);
        }
        
        private void SetEvent(BaseGameManager manager)
        {
            // The arrows get the manager's stage move methods as ArrowEvent callbacks, which are
            // called with a background tag string.
            ToolBar.Bottombar.LeftArrow.SetEvent(manager.StageLeftMove);
            ToolBar.Bottombar.RightArrow.SetEvent(manager.StageRightMove);
            ToolBar.Bottombar.UpClose.SetEvent(manager.UpScreenClose);
            // Home opens the menu and, once it is open, hides the whole toolbar; the menu's back
            // event restores it.
            ToolBar.Topbar.Home.SetEvent(delegate ()
            {
                GetMenu.OnMenu();
                if (GetMenu.IsActive) ToolBar.IsToolBarActive(ToolBarType.All, false);
            });
            // The toolbar's select button and the menu's home, select and mail buttons all route
            // to the stage clear screen's handlers, so they share its tap guard and scene
            // transition.
            ToolBar.Topbar.Select.SetEvent(GetStageClear.OnSelect);

            GetMenu.SetHomeEvent(GetStageClear.OnHome);
            GetMenu.SetSelectEvent(GetStageClear.OnSelect);
            GetMenu.SetBackEvent(delegate ()
            {
                ToolBar.IsToolBarActive(ToolBarType.All, true);
            });
            // ButtonObj.SetEvent stores whatever it is given, so passing null clears any hint or
            // answer callback and those buttons fire nothing.
            GetMenu.SetHintEvent(null);
            GetMenu.SetAnswerEvent(null);
            GetMenu.SetMailEvent(GetStageClear.OnMail);
        }
    }
}
