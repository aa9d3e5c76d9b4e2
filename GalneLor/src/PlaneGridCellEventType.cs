/*
 * Two events a grid cell can report: creation and destruction.
 */
namespace GalneLor
{
	public enum PlaneGridCellEventType
	{
		Create,
		Destroyed
	}
}
