/*
 * Draws the links between an upgrade tower and its neighbours with a single LineRenderer that has
 * a fixed number of points. UpdateVisual takes one flag per direction and fills a fixed block of
 * points for each: right 0-3, up 4-10, left 11-14, down 15-27, up-right 28-33, up-left 34-39,
 * down-right 40-45 and down-left 46-51. The right, up and left links end on the neighbour's own
 * position. The down and diagonal links run outward from their offset anchor for the neighbour's
 * distance.
 */
using UnityEngine;

public class UpgradeTowerController : TowerController
{
	/// <summary>
	/// The line renderer needs at least 52 points and nearlestTowers at least 8 entries, ordered
	/// right, up, left, down, up-right, up-left, down-right, down-left.
	/// </summary>
	public void UpdateVisual(bool[] nearlestTowers)
	{
		// The renderer is switched on with every call, and nothing in this method switches it off.
		this._lr.enabled = true;
		// Every anchor is raised 0.28 and pulled 0.07 toward the camera on z; the down and diagonal
		// anchors then sit 0.07 toward their link, which gives that link its direction.
		Vector3 anchor = this._towerTransform.position;
		anchor.y += 0.28f;
		anchor.z -= 0.07f;
		Vector3 upAnchor = this._towerTransform.position;
		upAnchor.y += 0.28f;
		upAnchor.z -= 0.07f;
		Vector3 leftAnchor = this._towerTransform.position;
		leftAnchor.y += 0.28f;
		leftAnchor.z -= 0.07f;
		Vector3 downAnchor = this._towerTransform.position;
		downAnchor.y += 0.28f;
		downAnchor.z -= 0.07f;
		// Shifting y by -0.07 leaves downAnchor 0.07 below anchor, so (downAnchor - anchor) / 0.07
		// is the unit vector (0, -1, 0).
		downAnchor += new Vector3(0f, -0.07f, 0f);
		Vector3 upRightAnchor = this._towerTransform.position;
		upRightAnchor.y += 0.28f;
		upRightAnchor.z -= 0.07f;
		upRightAnchor += new Vector3(0.07f, 0.07f, 0f);
		Vector3 upLeftAnchor = this._towerTransform.position;
		upLeftAnchor.y += 0.28f;
		upLeftAnchor.z -= 0.07f;
		upLeftAnchor += new Vector3(-0.07f, 0.07f, 0f);
		Vector3 downRightAnchor = this._towerTransform.position;
		downRightAnchor.y += 0.28f;
		downRightAnchor.z -= 0.07f;
		downRightAnchor += new Vector3(0.07f, -0.07f, 0f);
		Vector3 downLeftAnchor = this._towerTransform.position;
		downLeftAnchor.y += 0.28f;
		downLeftAnchor.z -= 0.07f;
		downLeftAnchor += new Vector3(-0.07f, -0.07f, 0f);
		// Both ends get the same colour, so the line has no gradient.
		this._lr.startColor = new Color(0f, 0.8f, 1f);
		this._lr.endColor = new Color(0f, 0.8f, 1f);
		// The points form one polyline, so a segment is also drawn from each block's last point to
		// the next block's first point. The right link's end at the neighbour joins the up anchor,
		// which sits on the same spot as anchor, so the right link is drawn out and back.
		if (nearlestTowers[0])
		{
			// A direction with no link collapses its points onto the anchor, which draws nothing
			// there but keeps the point count fixed.
			this._lr.SetPosition(0, anchor);
			this._lr.SetPosition(1, anchor);
			this._lr.SetPosition(2, anchor);
			// This throws if the flag is set but the right neighbour is missing, so the flag must
			// match the reference.
			this._lr.SetPosition(3, this._rightTower.transform.position);
		}
		else
		{
			// With no right link, points 0 to 3 all stay on the anchor.
			this._lr.SetPosition(0, anchor);
			this._lr.SetPosition(1, anchor);
			this._lr.SetPosition(2, anchor);
			this._lr.SetPosition(3, anchor);
		}
		if (nearlestTowers[1])
		{
			this._lr.SetPosition(4, upAnchor);
			this._lr.SetPosition(5, upAnchor);
			this._lr.SetPosition(6, upAnchor);
			this._lr.SetPosition(7, this._upTower.transform.position);
			this._lr.SetPosition(8, upAnchor);
			// Points 8 to 10 bring the line back from the up neighbour to the shared anchor spot.
			this._lr.SetPosition(9, upAnchor);
			this._lr.SetPosition(10, upAnchor);
		}
		else
		{
			this._lr.SetPosition(4, upAnchor);
			this._lr.SetPosition(5, upAnchor);
			this._lr.SetPosition(6, upAnchor);
			this._lr.SetPosition(7, upAnchor);
			this._lr.SetPosition(8, upAnchor);
			this._lr.SetPosition(9, upAnchor);
			this._lr.SetPosition(10, upAnchor);
		}
		if (nearlestTowers[2])
		{
			this._lr.SetPosition(11, leftAnchor);
			this._lr.SetPosition(12, leftAnchor);
			this._lr.SetPosition(13, leftAnchor);
			// The next segment runs from the left neighbour to the down anchor, where points 15 to
			// 17 start the down block.
			this._lr.SetPosition(14, this._leftTower.transform.position);
		}
		else
		{
			this._lr.SetPosition(11, leftAnchor);
			this._lr.SetPosition(12, leftAnchor);
			this._lr.SetPosition(13, leftAnchor);
			this._lr.SetPosition(14, leftAnchor);
		}
		if (nearlestTowers[3])
		{
			// For the down and diagonal links only the neighbour's distance is used, not its
			// position.
			float downDistance = (this._downTower != null) ? Vector3.Distance(downAnchor, this._downTower.transform.position) : 0f;
			this._lr.SetPosition(15, downAnchor);
			this._lr.SetPosition(16, downAnchor);
			this._lr.SetPosition(17, downAnchor);
			// The down anchor lies below the anchor, so the link runs down for the neighbour's distance.
			this._lr.SetPosition(18, downAnchor + (downAnchor - anchor) / Vector3.Distance(downAnchor, anchor) * downDistance);
			// Points 19 to 27 repeat point 18, so the down link ends there. With a neighbour 1
			// unit away, the end is downAnchor + (0, -1, 0).
			this._lr.SetPosition(19, downAnchor + (downAnchor - anchor) / Vector3.Distance(downAnchor, anchor) * downDistance);
			this._lr.SetPosition(20, downAnchor + (downAnchor - anchor) / Vector3.Distance(downAnchor, anchor) * downDistance);
			this._lr.SetPosition(21, downAnchor + (downAnchor - anchor) / Vector3.Distance(downAnchor, anchor) * downDistance);
			this._lr.SetPosition(22, downAnchor + (downAnchor - anchor) / Vector3.Distance(downAnchor, anchor) * downDistance);
			this._lr.SetPosition(23, downAnchor + (downAnchor - anchor) / Vector3.Distance(downAnchor, anchor) * downDistance);
			this._lr.SetPosition(24, downAnchor + (downAnchor - anchor) / Vector3.Distance(downAnchor, anchor) * downDistance);
			this._lr.SetPosition(25, downAnchor + (downAnchor - anchor) / Vector3.Distance(downAnchor, anchor) * downDistance);
			this._lr.SetPosition(26, downAnchor + (downAnchor - anchor) / Vector3.Distance(downAnchor, anchor) * downDistance);
			this._lr.SetPosition(27, downAnchor + (downAnchor - anchor) / Vector3.Distance(downAnchor, anchor) * downDistance);
		}
		else
		{
			this._lr.SetPosition(15, downAnchor);
			this._lr.SetPosition(16, downAnchor);
			this._lr.SetPosition(17, downAnchor);
			this._lr.SetPosition(18, downAnchor);
			this._lr.SetPosition(19, downAnchor);
			this._lr.SetPosition(20, downAnchor);
			this._lr.SetPosition(21, downAnchor);
			this._lr.SetPosition(22, downAnchor);
			this._lr.SetPosition(23, downAnchor);
			this._lr.SetPosition(24, downAnchor);
			this._lr.SetPosition(25, downAnchor);
			this._lr.SetPosition(26, downAnchor);
			this._lr.SetPosition(27, downAnchor);
		}
		if (nearlestTowers[4])
		{
			// The distance is measured from the offset anchor to the neighbour, not from the tower
			// centre.
			float upRightDistance = (this._upRightTower != null) ? Vector3.Distance(upRightAnchor, this._upRightTower.transform.position) : 0f;
			this._lr.SetPosition(28, upRightAnchor);
			this._lr.SetPosition(29, upRightAnchor);
			this._lr.SetPosition(30, upRightAnchor);
			// Example: the up-right anchor sits (0.07, 0.07, 0) from anchor, about 0.099 away, so
			// the unit direction is about (0.707, 0.707, 0). With a neighbour 1.41 away, the end
			// lands about (1.0, 1.0, 0) past the anchor.
			this._lr.SetPosition(31, upRightAnchor + (upRightAnchor - anchor) / Vector3.Distance(upRightAnchor, anchor) * upRightDistance);
			this._lr.SetPosition(32, upRightAnchor + (upRightAnchor - anchor) / Vector3.Distance(upRightAnchor, anchor) * upRightDistance);
			this._lr.SetPosition(33, upRightAnchor + (upRightAnchor - anchor) / Vector3.Distance(upRightAnchor, anchor) * upRightDistance);
		}
		else
		{
			this._lr.SetPosition(28, upRightAnchor);
			this._lr.SetPosition(29, upRightAnchor);
			this._lr.SetPosition(30, upRightAnchor);
			this._lr.SetPosition(31, upRightAnchor);
			this._lr.SetPosition(32, upRightAnchor);
			this._lr.SetPosition(33, upRightAnchor);
		}
		if (nearlestTowers[5])
		{
			// The up-left anchor is offset by (-0.07, 0.07), so this link heads up and to the
			// left.
			float upLeftDistance = (this._upLeftTower != null) ? Vector3.Distance(upLeftAnchor, this._upLeftTower.transform.position) : 0f;
			this._lr.SetPosition(34, upLeftAnchor);
			this._lr.SetPosition(35, upLeftAnchor);
			this._lr.SetPosition(36, upLeftAnchor);
			this._lr.SetPosition(37, upLeftAnchor + (upLeftAnchor - anchor) / Vector3.Distance(upLeftAnchor, anchor) * upLeftDistance);
			this._lr.SetPosition(38, upLeftAnchor + (upLeftAnchor - anchor) / Vector3.Distance(upLeftAnchor, anchor) * upLeftDistance);
			this._lr.SetPosition(39, upLeftAnchor + (upLeftAnchor - anchor) / Vector3.Distance(upLeftAnchor, anchor) * upLeftDistance);
		}
		else
		{
			this._lr.SetPosition(34, upLeftAnchor);
			this._lr.SetPosition(35, upLeftAnchor);
			this._lr.SetPosition(36, upLeftAnchor);
			this._lr.SetPosition(37, upLeftAnchor);
			this._lr.SetPosition(38, upLeftAnchor);
			this._lr.SetPosition(39, upLeftAnchor);
		}
		if (nearlestTowers[6])
		{
			// The down-right anchor is offset by (0.07, -0.07), so this link heads down and to the
			// right.
			float downRightDistance = (this._downRightTower != null) ? Vector3.Distance(downRightAnchor, this._downRightTower.transform.position) : 0f;
			this._lr.SetPosition(40, downRightAnchor);
			this._lr.SetPosition(41, downRightAnchor);
			this._lr.SetPosition(42, downRightAnchor);
			this._lr.SetPosition(43, downRightAnchor + (downRightAnchor - anchor) / Vector3.Distance(downRightAnchor, anchor) * downRightDistance);
			this._lr.SetPosition(44, downRightAnchor + (downRightAnchor - anchor) / Vector3.Distance(downRightAnchor, anchor) * downRightDistance);
			this._lr.SetPosition(45, downRightAnchor + (downRightAnchor - anchor) / Vector3.Distance(downRightAnchor, anchor) * downRightDistance);
		}
		else
		{
			this._lr.SetPosition(40, downRightAnchor);
			this._lr.SetPosition(41, downRightAnchor);
			this._lr.SetPosition(42, downRightAnchor);
			this._lr.SetPosition(43, downRightAnchor);
			this._lr.SetPosition(44, downRightAnchor);
			this._lr.SetPosition(45, downRightAnchor);
		}
		if (nearlestTowers[7])
		{
			// The down-left anchor is offset by (-0.07, -0.07), so this link heads down and to the
			// left.
			float downLeftDistance = (this._downLeftTower != null) ? Vector3.Distance(downLeftAnchor, this._downLeftTower.transform.position) : 0f;
			this._lr.SetPosition(46, downLeftAnchor);
			this._lr.SetPosition(47, downLeftAnchor);
			this._lr.SetPosition(48, downLeftAnchor);
			// These are the last points written; any point past 51 keeps whatever it held before.
			this._lr.SetPosition(49, downLeftAnchor + (downLeftAnchor - anchor) / Vector3.Distance(downLeftAnchor, anchor) * downLeftDistance);
			this._lr.SetPosition(50, downLeftAnchor + (downLeftAnchor - anchor) / Vector3.Distance(downLeftAnchor, anchor) * downLeftDistance);
			this._lr.SetPosition(51, downLeftAnchor + (downLeftAnchor - anchor) / Vector3.Distance(downLeftAnchor, anchor) * downLeftDistance);
			// Returning here skips the collapse below, which only runs when there is no down-left
			// link.
			return;
		}
		// With no down-left link, the line ends at the down-left anchor.
		this._lr.SetPosition(46, downLeftAnchor);
		this._lr.SetPosition(47, downLeftAnchor);
		this._lr.SetPosition(48, downLeftAnchor);
		this._lr.SetPosition(49, downLeftAnchor);
		this._lr.SetPosition(50, downLeftAnchor);
		this._lr.SetPosition(51, downLeftAnchor);
	}

	/// <summary>
	/// The renderer whose first 52 points UpdateVisual rewrites on every call; it is assigned in
	/// the Inspector.
	/// </summary>
	[SerializeField]
	private LineRenderer _lr;
}
