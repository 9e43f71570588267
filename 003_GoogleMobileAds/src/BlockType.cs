public enum BlockType
{
	None,
	Road,
	PlaceToBuild,
	/// <summary>
	/// Codes are spaced in groups; tower codes are 2, the family digit, then the level.
	/// </summary>
	StartPoint1 = 10,
	StartPoint2,
	StartPoint3,
	StartPoint4,
	EndPoint = 20,
	TowerSimple1 = 211,
	TowerSimple2,
	TowerSimple3,
	TowerBig1 = 221,
	TowerBig2,
	TowerBig3,
	TowerFrost1 = 231,
	TowerFrost2,
	TowerFrost3,
	TowerFrost4,
	TowerLightning1 = 241,
	TowerLightning2,
	TowerLightning3,
	TowerSniper1 = 251,
	TowerSniper2,
	TowerSniper3
}
