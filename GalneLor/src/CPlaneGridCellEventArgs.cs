/*
 * Event payload CPlaneGrid passes to CellEventHandler when a cell is created for its first object
 * or destroyed after it empties; both fields are read-only.
 */
using System;

namespace GalneLor
{
    public class CPlaneGridCellEventArgs : EventArgs
    {
        readonly CPlaneGridCell _cell;
        readonly PlaneGridCellEventType _eventType;

        public CPlaneGridCellEventArgs(CPlaneGridCell inCell, PlaneGridCellEventType inEventType)
        {
            _cell = inCell;
            _eventType = inEventType;
        }

        
        public CPlaneGridCell Cell
        {
            get { return _cell; }
        }


        public PlaneGridCellEventType EventType
        {
            get { return _eventType; }
        }
    }
}
