/*
 * Grid cell holding its integer coordinate, its owning CPlaneGrid and the objects registered in
 * it. GetRect turns the coordinate into a plane rectangle using the owner's cell size.
 */
using System;
using System.Collections.Generic;

namespace GalneLor
{
    public class CPlaneGridCell
    {
        readonly CPlaneGrid _owner;
        readonly Vector2Di _coord;
        public CPlaneGrid Owner { get { return _owner; } }
        public Vector2Di Coord { get { return _coord; } }
        public List<Object> Objects { get { return _objects; } }
        readonly List<Object> _objects = new List<Object>();

        public CPlaneGridCell(Vector2Di inCoord, CPlaneGrid owner)
        {
            _coord = inCoord;
            _owner = owner;
        }


        /// <summary>
        /// Example: coord (-1, 2) with cell size 10 gives left -10, top 20, right 0, bottom 30.
        /// </summary>
        public Rect2Df GetRect()
        {
            Vector2Df vSize = _owner.GetCellSize();
            float fLeft = _coord.x * vSize.x;
            float fTop = _coord.y * vSize.y;
            float fRight = fLeft + vSize.x;
            float fBottom = fTop + vSize.y;
            return new Rect2Df(fLeft, fTop, fRight, fBottom);
        }
    }
}
