/// <summary>
/// Lists five build modes; only their names are set here.
/// </summary>
internal enum BuildMode
{
	ClickOnCellAndChoose,
	DragFromUI,
	InitialBuild,
	InGameBuild,
	FlightBuild
}
