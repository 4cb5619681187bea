/*
 * Base-layer view that builds a Ctrl_HomeTopRight around the TopRight object and forwards each
 * frame's delta time to it.
 */
using System;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using Object = System.Object;
using UnityEngine.UI;
using System.Security.Cryptography;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace hotfix
{
    public class Ctrl_Black : ViewBase
    {
        public GameObject TopRight { get; set; }

        public Ctrl_HomeTopRight tr;
        public override void init()
        {
            this.layer = 2; this.name = "Ctrl_Black"; this.bag = "viewcoms"; this.prefab = "View_Black";
        }

        protected override void Start()
        {
            // tr is created here, so Update relies on Start having run first.
            tr = new Ctrl_HomeTopRight(TopRight);
        }

        protected override void Update(float deltaTime)
        {
            tr.Update(deltaTime);
        }

    }
}
