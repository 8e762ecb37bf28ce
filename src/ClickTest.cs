/*
 * Full-screen UI overlay that turns pointer presses into 3D raycasts from the main camera at the
 * mouse position, reaching up to 50 units. Hits are forwarded to ButtonCommand delegates and
 * ObserverCollider touch handlers. A hit on an object named "BackButton" also raises
 * HidPanel.ShowPanelEvent. The static instance and textList are shared with TextWork.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ClickTest : MonoBehaviour, IPointerDownHandler ,IPointerUpHandler {
    public static ClickTest instance;
	public List<string> textList;
    /// <summary>
    /// Runs when the component is added or reset in the editor, making its Image almost fully
    /// transparent.
    /// </summary>
    void Reset() {
        GetComponent<Image>().color = new Color(0, 0, 0, 0.01f);
    }
    void Awake() {
        instance = this; 
        // The parent is marked to persist, so the overlay outlives scene loads.
        DontDestroyOnLoad(transform.parent.gameObject);
    }
    public void OnPointerDown(PointerEventData eventData) {
        print("鼠标点击");
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        //RayCast
        if (Physics.Raycast(ray, out hit, 50)) {
            print("点击到物体：" + hit.collider.gameObject.name);
            if(hit.collider.gameObject.name== "BackButton")
            {
                print("ShowInfo");
                if (HidPanel.ShowPanelEvent != null) HidPanel.ShowPanelEvent();
            }
            //ButtonCommand脚本
            ButtonCommand tmpButton = hit.collider.gameObject.GetComponent<ButtonCommand>();
            // Disabled ButtonCommand components are ignored.
            if (tmpButton != null && tmpButton.enabled) {//不等于null，并且处于Enable状态
                if (tmpButton.Niu_ButtonDown != null) tmpButton.Niu_ButtonDown(tmpButton.button);
            }
            ObserverCollider tmpObserverCollider = hit.collider.gameObject.GetComponent<ObserverCollider>();
            // Touch index 0 is always passed, since this handles a single pointer.
            if (tmpObserverCollider != null) tmpObserverCollider.OnTouchDown(new ObserverTouch(0));
        }
        else {
            print("没有点击到物体");
        }
        // Holding R during a press clears all prefs through PMTesterGUI.
        if(Input.GetKey(KeyCode.R))
        {
            PMTesterGUI.Instance.ClearAllPrefs();
        }
    }
    /// <summary>
    /// Releases go to whatever object is under the pointer at release time, which need not be the
    /// one that got the press.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData) {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        //RayCast
        if (Physics.Raycast(ray, out hit, 50)) {
            //ButtonCommand脚本
            ButtonCommand tmpButton = hit.collider.gameObject.GetComponent<ButtonCommand>();
            if (tmpButton != null && tmpButton.enabled) {//不等于null，并且处于Enable状态
                if (tmpButton.Niu_ButtonUp != null)tmpButton.Niu_ButtonUp(tmpButton.button);
            }
            ObserverCollider tmpObserverCollider = hit.collider.gameObject.GetComponent<ObserverCollider>();
            if (tmpObserverCollider == null) return;
            tmpObserverCollider.OnTouchUp(new ObserverTouch(0));
        }
    }
}
