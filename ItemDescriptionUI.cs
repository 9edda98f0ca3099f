/*
 * Shows a UILabel with the given text and scale. Once FollowTarget is called, each Update keeps
 * the object height units above the target.
 */
using UnityEngine;

public class ItemDescriptionUI : MonoBehaviour
{

		[SerializeField]
		private UILabel uiLabel;
		private Transform target;
		private float height;
		private bool isFollow;

		#region 文字

		public void SetText(string str)
		{
				uiLabel.text = str;
		}

		public void SetSize(float size)
		{
				uiLabel.transform.localScale = Vector3.one * size;
		}

		#endregion

		#region 跟随

		public void FollowTarget(Transform _target, float _height)
		{
				isFollow = true;
				target = _target;
				height = _height;
		}

		#endregion

		void Update()
		{
				if (isFollow)
				{
						transform.position = target.position + Vector3.up * height;
				}
		}
}
