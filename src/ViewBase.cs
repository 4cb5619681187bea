using UnityEngine;

namespace hotfix
{
	/// <summary>
	/// A screen: init names its layer, bag and prefab; open loads the prefab once, binds it and
	/// shows it on its layer; close hides it again.
	/// </summary>
	public class ViewBase
	{
		public int layer = 0;
		public string name = "";
		public string bag = "";
		public string prefab = "";
		public GameObject go;
		public bool isOpen = false;

		public virtual void init()
		{
		}

		public void open()
		{
			if (isOpen) return;
			if (go == null)
			{
				go = Res.getGameObject(bag, prefab);
				FC.UIFormat(this, go);
				Start();
			}
			FView.getLayer(layer).addChild(this);
			isOpen = true;
			onOpen();
		}

		public void close()
		{
			if (!isOpen) return;
			isOpen = false;
			FView.getLayer(layer).removeChild(this);
			onClose();
		}

		public void run(float deltaTime)
		{
			if (isOpen) Update(deltaTime);
		}

		public void fixedrun(float deltaTime)
		{
			if (isOpen) FixedUpdate(deltaTime);
		}

		protected virtual void Start()
		{
		}

		protected virtual void onOpen()
		{
		}

		protected virtual void onClose()
		{
		}

		protected virtual void Update(float deltaTime)
		{
		}

		protected virtual void FixedUpdate(float deltaTime)
		{
		}
	}
}
