using UnityEngine;

public class UpgradeTowerController : TowerController
{
	/// <summary>
	/// The line renderer needs at least 52 points and nearlestTowers at least 8 entries, ordered
	/// right, up, left, down, up-right, up-left, down-right, down-left.
	/// </summary>
	public void UpdateVisual(bool[] nearlestTowers)
	{
		this._lr.enabled = true;
		// Every anchor is raised 0.28 and pulled 0.07 toward the camera on z; the down and diagonal
		// anchors then sit 0.07 toward their link, which gives that link its direction.
		Vector3 position = this._towerTransform.position;
		position.y += 0.28f;
		position.z -= 0.07f;
		Vector3 position2 = this._towerTransform.position;
		position2.y += 0.28f;
		position2.z -= 0.07f;
		Vector3 position3 = this._towerTransform.position;
		position3.y += 0.28f;
		position3.z -= 0.07f;
		Vector3 position4 = this._towerTransform.position;
		position4.y += 0.28f;
		position4.z -= 0.07f;
		position4 += new Vector3(0f, -0.07f, 0f);
		Vector3 position5 = this._towerTransform.position;
		position5.y += 0.28f;
		position5.z -= 0.07f;
		position5 += new Vector3(0.07f, 0.07f, 0f);
		Vector3 position6 = this._towerTransform.position;
		position6.y += 0.28f;
		position6.z -= 0.07f;
		position6 += new Vector3(-0.07f, 0.07f, 0f);
		Vector3 position7 = this._towerTransform.position;
		position7.y += 0.28f;
		position7.z -= 0.07f;
		position7 += new Vector3(0.07f, -0.07f, 0f);
		Vector3 position8 = this._towerTransform.position;
		position8.y += 0.28f;
		position8.z -= 0.07f;
		position8 += new Vector3(-0.07f, -0.07f, 0f);
		this._lr.startColor = new Color(0f, 0.8f, 1f);
		this._lr.endColor = new Color(0f, 0.8f, 1f);
		if (nearlestTowers[0])
		{
			Transform transform;
			if (this._rightTower != null)
			{
				transform = this._rightTower.transform;
			}
			else
			{
				transform = null;
			}
			Transform transform2 = transform;
			// A direction with no link collapses its points onto the anchor, which draws nothing
			// there but keeps the point count fixed.
			this._lr.SetPosition(0, position);
			this._lr.SetPosition(1, position);
			this._lr.SetPosition(2, position);
			// Casting the nullable throws if the flag is set but the right neighbour is missing,
			// so the flag must match the reference.
			this._lr.SetPosition(3, (Vector3)((transform2 != null) ? new Vector3?(transform2.position) : null));
		}
		else
		{
			this._lr.SetPosition(0, position);
			this._lr.SetPosition(1, position);
			this._lr.SetPosition(2, position);
			this._lr.SetPosition(3, position);
		}
		if (nearlestTowers[1])
		{
			Transform transform3;
			if (this._upTower != null)
			{
				transform3 = this._upTower.transform;
			}
			else
			{
				transform3 = null;
			}
			Transform transform4 = transform3;
			this._lr.SetPosition(4, position2);
			this._lr.SetPosition(5, position2);
			this._lr.SetPosition(6, position2);
			this._lr.SetPosition(7, (Vector3)((transform4 != null) ? new Vector3?(transform4.position) : null));
			this._lr.SetPosition(8, position2);
			this._lr.SetPosition(9, position2);
			this._lr.SetPosition(10, position2);
		}
		else
		{
			this._lr.SetPosition(4, position2);
			this._lr.SetPosition(5, position2);
			this._lr.SetPosition(6, position2);
			this._lr.SetPosition(7, position2);
			this._lr.SetPosition(8, position2);
			this._lr.SetPosition(9, position2);
			this._lr.SetPosition(10, position2);
		}
		if (nearlestTowers[2])
		{
			Transform transform5;
			if (this._leftTower != null)
			{
				transform5 = this._leftTower.transform;
			}
			else
			{
				transform5 = null;
			}
			Transform transform6 = transform5;
			this._lr.SetPosition(11, position3);
			this._lr.SetPosition(12, position3);
			this._lr.SetPosition(13, position3);
			this._lr.SetPosition(14, (Vector3)((transform6 != null) ? new Vector3?(transform6.position) : null));
		}
		else
		{
			this._lr.SetPosition(11, position3);
			this._lr.SetPosition(12, position3);
			this._lr.SetPosition(13, position3);
			this._lr.SetPosition(14, position3);
		}
		if (nearlestTowers[3])
		{
			float num;
			if (this._downTower != null)
			{
				// For the down and diagonal links only the neighbour's distance is used, not its
				// position.
				num = Vector3.Distance(position4, this._downTower.transform.position);
			}
			else
			{
				num = 0f;
			}
			this._lr.SetPosition(15, position4);
			this._lr.SetPosition(16, position4);
			this._lr.SetPosition(17, position4);
			// The anchor lies below the first anchor, so the link runs down for the neighbour's distance.
			this._lr.SetPosition(18, position4 + (position4 - position) / Vector3.Distance(position4, position) * num);
			this._lr.SetPosition(19, position4 + (position4 - position) / Vector3.Distance(position4, position) * num);
			this._lr.SetPosition(20, position4 + (position4 - position) / Vector3.Distance(position4, position) * num);
			this._lr.SetPosition(21, position4 + (position4 - position) / Vector3.Distance(position4, position) * num);
			this._lr.SetPosition(22, position4 + (position4 - position) / Vector3.Distance(position4, position) * num);
			this._lr.SetPosition(23, position4 + (position4 - position) / Vector3.Distance(position4, position) * num);
			this._lr.SetPosition(24, position4 + (position4 - position) / Vector3.Distance(position4, position) * num);
			this._lr.SetPosition(25, position4 + (position4 - position) / Vector3.Distance(position4, position) * num);
			this._lr.SetPosition(26, position4 + (position4 - position) / Vector3.Distance(position4, position) * num);
			this._lr.SetPosition(27, position4 + (position4 - position) / Vector3.Distance(position4, position) * num);
		}
		else
		{
			this._lr.SetPosition(15, position4);
			this._lr.SetPosition(16, position4);
			this._lr.SetPosition(17, position4);
			this._lr.SetPosition(18, position4);
			this._lr.SetPosition(19, position4);
			this._lr.SetPosition(20, position4);
			this._lr.SetPosition(21, position4);
			this._lr.SetPosition(22, position4);
			this._lr.SetPosition(23, position4);
			this._lr.SetPosition(24, position4);
			this._lr.SetPosition(25, position4);
			this._lr.SetPosition(26, position4);
			this._lr.SetPosition(27, position4);
		}
		if (nearlestTowers[4])
		{
			float num2;
			if (this._upRightTower != null)
			{
				num2 = Vector3.Distance(position5, this._upRightTower.transform.position);
			}
			else
			{
				num2 = 0f;
			}
			this._lr.SetPosition(28, position5);
			this._lr.SetPosition(29, position5);
			this._lr.SetPosition(30, position5);
			this._lr.SetPosition(31, position5 + (position5 - position) / Vector3.Distance(position5, position) * num2);
			this._lr.SetPosition(32, position5 + (position5 - position) / Vector3.Distance(position5, position) * num2);
			this._lr.SetPosition(33, position5 + (position5 - position) / Vector3.Distance(position5, position) * num2);
		}
		else
		{
			this._lr.SetPosition(28, position5);
			this._lr.SetPosition(29, position5);
			this._lr.SetPosition(30, position5);
			this._lr.SetPosition(31, position5);
			this._lr.SetPosition(32, position5);
			this._lr.SetPosition(33, position5);
		}
		if (nearlestTowers[5])
		{
			float num3;
			if (this._upLeftTower != null)
			{
				num3 = Vector3.Distance(position6, this._upLeftTower.transform.position);
			}
			else
			{
				num3 = 0f;
			}
			this._lr.SetPosition(34, position6);
			this._lr.SetPosition(35, position6);
			this._lr.SetPosition(36, position6);
			this._lr.SetPosition(37, position6 + (position6 - position) / Vector3.Distance(position6, position) * num3);
			this._lr.SetPosition(38, position6 + (position6 - position) / Vector3.Distance(position6, position) * num3);
			this._lr.SetPosition(39, position6 + (position6 - position) / Vector3.Distance(position6, position) * num3);
		}
		else
		{
			this._lr.SetPosition(34, position6);
			this._lr.SetPosition(35, position6);
			this._lr.SetPosition(36, position6);
			this._lr.SetPosition(37, position6);
			this._lr.SetPosition(38, position6);
			this._lr.SetPosition(39, position6);
		}
		if (nearlestTowers[6])
		{
			float num4;
			if (this._downRightTower != null)
			{
				num4 = Vector3.Distance(position7, this._downRightTower.transform.position);
			}
			else
			{
				num4 = 0f;
			}
			this._lr.SetPosition(40, position7);
			this._lr.SetPosition(41, position7);
			this._lr.SetPosition(42, position7);
			this._lr.SetPosition(43, position7 + (position7 - position) / Vector3.Distance(position7, position) * num4);
			this._lr.SetPosition(44, position7 + (position7 - position) / Vector3.Distance(position7, position) * num4);
			this._lr.SetPosition(45, position7 + (position7 - position) / Vector3.Distance(position7, position) * num4);
		}
		else
		{
			this._lr.SetPosition(40, position7);
			this._lr.SetPosition(41, position7);
			this._lr.SetPosition(42, position7);
			this._lr.SetPosition(43, position7);
			this._lr.SetPosition(44, position7);
			this._lr.SetPosition(45, position7);
		}
		if (nearlestTowers[7])
		{
			float num5;
			if (this._downLeftTower != null)
			{
				num5 = Vector3.Distance(position8, this._downLeftTower.transform.position);
			}
			else
			{
				num5 = 0f;
			}
			this._lr.SetPosition(46, position8);
			this._lr.SetPosition(47, position8);
			this._lr.SetPosition(48, position8);
			this._lr.SetPosition(49, position8 + (position8 - position) / Vector3.Distance(position8, position) * num5);
			this._lr.SetPosition(50, position8 + (position8 - position) / Vector3.Distance(position8, position) * num5);
			this._lr.SetPosition(51, position8 + (position8 - position) / Vector3.Distance(position8, position) * num5);
			// Returning here skips the collapse below, which only runs when there is no down-left
			// link.
			return;
		}
		this._lr.SetPosition(46, position8);
		this._lr.SetPosition(47, position8);
		this._lr.SetPosition(48, position8);
		this._lr.SetPosition(49, position8);
		this._lr.SetPosition(50, position8);
		this._lr.SetPosition(51, position8);
	}

	[SerializeField]
	private LineRenderer _lr;
}
