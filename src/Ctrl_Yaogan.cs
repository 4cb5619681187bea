/*
 * Turns a press into an on-screen joystick. Each Update, unless the static pause flag is set, it
 * reads the mouse in the editor or touches on a device into pressing and pos. SetIcon then shows
 * the background and handle images and writes the offset into GData. On a device a finger can only
 * start the stick if its screen y lies strictly between areamin and areamax; fingers accepted this
 * way are kept in touchlist, and index is the one driving the stick. count holds the touch count
 * from the last frame that updated tracking, and a change in it is what triggers adding or
 * dropping fingers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace hotfix
{
	public class Ctrl_Yaogan : ViewBase
	{
		/// <summary>
		/// Furthest the handle image may sit from the background centre in screen units; the offset
		/// written to GData is not clamped by it.
		/// </summary>
		public static float radius = 35f;
		public static float areamin = 35;
		public static float areamax = 265;
		/// <summary>
		/// Static, so other code can freeze input; while set, Update returns early and the images
		/// and GData keep their last values. onOpen clears it.
		/// </summary>
		public static bool pause = false;
		/// <summary>
		/// Comparing this with pressing lets SetIcon tell the first frame of a press from a held
		/// one.
		/// </summary>
		private bool isPressing; // state last frame
		private bool pressing = false; // state this frame
		
		Vector3 pos = Vector3.zero; // last touch pos

		/// <summary>
		/// Set when the driving finger changed this frame, so SetIcon re-anchors the background at
		/// the new finger.
		/// </summary>
		bool changeCount = false;
		Touch touch;
		Touch lstouch;
		List<TouchData> touchlist = new List<TouchData> ();
		TouchData index = null;
		int count = 0;

		public RectTransform ImageBG {
			get;
			set;
		}

		public RectTransform ImageHandle {
			get;
			set;
		}

		public override void init ()
		{
			layer = Layer.fixScreen;
			name = "Ctrl_Yaogan";
			bag = "viewcoms";
			prefab = "View_Yaogan";
		}

		protected override void onOpen ()
		{
			// Both images stay hidden until the first press.
			ImageHandle.gameObject.SetActive (false);
			ImageBG.gameObject.SetActive (false);
			pause = false;
		}

		protected override void Update (float deltaTime)
		{
			if (pause)
				return;

			if (Application.isEditor)
				GetPressingInfoInEditor ();
			else
				GetPressingInfoInPhone ();
			
			SetIcon ();
		}

		void GetPressingInfoInEditor ()
		{
			// The left mouse button stands in for a single finger here, with no check against the
			// y band.
			if (Input.GetMouseButton (0)) { // test on editor
				pressing = true;
				pos = Input.mousePosition;
			} else {
				pressing = false;
				pos = Vector3.zero;
			}
			 
		}

		void GetPressingInfoInPhone ()
		{
			if (Input.touchCount > 0) { // is it a click?
				// count is zero only at start or after inPhoneNull, when touchlist is empty, so
				// the finger added here becomes touchlist[0].
				if (count == 0) {
					bool isOk = false;
					for (int i = 0, n = Input.touchCount; i <n; i++) {
						lstouch = Input.GetTouch (i);
						if (lstouch.position.y > areamin && lstouch.position.y < areamax) {
							isOk = true;
							touch = lstouch;
							break;
						}
					}
					if (isOk) {
						pressing = true;
						pos = touch.position;
						touchlist.Add (new TouchData (touch.fingerId, touch.position));
						count = Input.touchCount;
						index = touchlist [0];
					} else {
						inPhoneNull ();
					}

				} else {
					changeCount = false;
					// A finger was added: the first in-band finger not already listed takes over
					// the stick.
					if (Input.touchCount > count) {
						bool isOk = false;
						for (int i = 0, n = Input.touchCount; i <n; i++) {
							lstouch = Input.GetTouch (i);
							// A finger already listed is not the new one.
							if (lstouch.fingerId != index.fingerId && !touchlist.Exists(t => t.fingerId == lstouch.fingerId) && lstouch.position.y > areamin && lstouch.position.y < areamax) {
								isOk = true;
								touch = lstouch;
								break;
							}
						}
						if (isOk) {
							changeCount = true;
							pressing = true;
							pos = touch.position;
							touchlist.Add (new TouchData (touch.fingerId, touch.position));
							count = Input.touchCount;
							index = touchlist [touchlist.Count - 1];
						} else {
							// No new in-band finger, so the current driver is followed and the new
							// count is stored; next frame the counts match and the extra touch is
							// not examined again.
							changeCount = false;
							for (int i = 0, n = Input.touchCount; i <n; i++) {
								lstouch = Input.GetTouch (i);
								if (lstouch.fingerId == index.fingerId) {
									pressing = true;
									touch = lstouch;
									pos = touch.position;
									count = Input.touchCount;
									break;
								}
							}
						}
					} else if (Input.touchCount < count) {
						for (int i = touchlist.Count-1; i >= 0; i--) {
							if (!hasTouch (touchlist [i]))
								touchlist.RemoveAt (i);
						}
						bool isOk = false;
						for (int i = 0, n = Input.touchCount; i <n; i++) {
							lstouch = Input.GetTouch (i);
							if (lstouch.fingerId == index.fingerId) {
								isOk = true;
								touch = lstouch;
								break;
							}
						}
						if (isOk) {
							pressing = true;
							pos = touch.position;
							count = Input.touchCount;
						} else {
							isOk = false;
							// Falls back to the most recently listed finger still down; its
							// TouchData.pos holds where it was first listed, so the background
							// re-anchors there rather than at its current position.
							for (int i = touchlist.Count - 1; i >= 0; i--) {
								if (hasTouch(touchlist[i])) {
									isOk = true;
									index = touchlist[i];
									break;
								}

							}
							if (isOk) {
								changeCount = true;
								pressing = true;
								pos = index.pos;
								count = Input.touchCount;
							} else {
								// No listed finger remains, so any in-band touch starts a fresh
								// stick; otherwise all tracking resets.
								isOk = false;
								for (int i = 0, n = Input.touchCount; i <n; i++) {
									lstouch = Input.GetTouch (i);
									if (lstouch.position.y > areamin && lstouch.position.y < areamax) {
										isOk = true;
										touch = lstouch;
										break;
									}
								}
								if (isOk) {
									changeCount = true;
									pressing = true;
									pos = touch.position;
									touchlist.Add (new TouchData (touch.fingerId, touch.position));
									count = Input.touchCount;
									index = touchlist [touchlist.Count - 1];
								} else {
									inPhoneNull ();
								}
								
							}

						}

					} else {
							// Same count as before: only the driving finger's new position is
							// read.
							for (int i = 0, n = Input.touchCount; i <n; i++) {
								lstouch = Input.GetTouch (i);
								if (lstouch.fingerId == index.fingerId) {
									pressing = true;
									touch = lstouch;
									pos = touch.position;
									break;
								}
							}

					}
				}
			} else { // released?
				inPhoneNull ();
			}
		}

		/// <summary>
		/// Linear scan of the current touches by finger id; it overwrites the lstouch field as it
		/// goes.
		/// </summary>
		bool hasTouch (TouchData td)
		{
			for (int i = 0, n = Input.touchCount; i <n; i++) {
				lstouch = Input.GetTouch (i);
				if (lstouch.fingerId == td.fingerId) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Clears all tracking so the next in-band touch goes through the count-zero path.
		/// </summary>
		void inPhoneNull ()
		{
			pressing = false;
			pos = Vector3.zero;
			touchlist.Clear ();
			index = null;
			count = 0;
		}

		private void SetIcon ()
		{
			if (pressing) {
				// First frame of a press, or the driver changed: both images are placed at pos and
				// no offset is written this frame.
				if (!isPressing || changeCount) { // first touch
					ImageBG.gameObject.SetActive (true);
					ImageBG.transform.position = pos;
					ImageHandle.gameObject.SetActive (true);
					ImageHandle.transform.position = pos;
					isPressing = true;
				} else {
					SetTouchPointPos (pos);
				}
			} else {
				ImageHandle.gameObject.SetActive (false);
				ImageBG.gameObject.SetActive (false);
				isPressing = false;
				// Only yaogan is zeroed on release; ygangle keeps the last direction.
				GData.yaogan = Vector2.zero;
			}
		}

		/// <summary>
		/// Example: background at (100,100) and touch at (160,180) give distance 100, over radius
		/// 35, so the handle goes to (121,128) along direction (0.6,0.8) while GData.yaogan becomes
		/// the full (60,80).
		/// </summary>
		private void SetTouchPointPos (Vector3 pos)
		{
			Vector3 nowPos = ImageBG.position;
			Vector3 touchPos;
			float dis = Vector2.Distance (nowPos, pos);
			if (dis < radius) {
				touchPos = pos;
			} else {
				Vector3 dt = pos - nowPos;
				dt.Normalize ();
				touchPos = dt * radius;
				touchPos += nowPos;
			}
			ImageHandle.gameObject.SetActive (true);
			ImageHandle.transform.position = touchPos;
			GData.yaogan.x = pos.x - nowPos.x;
			GData.yaogan.y = pos.y - nowPos.y;
			GData.ygangle.x = GData.yaogan.x;
			GData.ygangle.y = GData.yaogan.y;
		}
	}


	/// <summary>
	/// Holds a finger id and the position it had when added to touchlist; pos is not updated
	/// afterwards.
	/// </summary>
	internal class TouchData
	{
		public int fingerId;
		public Vector2 pos;

		public TouchData (int fingerId, Vector2 pos)
		{
			this.fingerId = fingerId;
			this.pos = pos;
		}
	}
}
