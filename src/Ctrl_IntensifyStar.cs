/*
 * Holds a star object and shows or hides its ImageIcon through setData; Start stores the object
 * and passes it, with this controller, to FC.UIFormat.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

namespace hotfix {
    public class Ctrl_IntensifyStar {
        public UnityEngine.GameObject go;
        public UnityEngine.UI.Image ImageIcon {
            get; set;
        }
        public void Start(UnityEngine.GameObject go)
        {
            this.go = go;
            FC.UIFormat(this, go);
        }
        public void setData(bool show)
        {
            ImageIcon.gameObject.SetActive(show);
        }
    }
}
