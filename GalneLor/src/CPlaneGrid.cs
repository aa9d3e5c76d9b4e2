/*
 * Uniform spatial hash over a plane. AddObject registers an object in every cell its bounding box
 * touches, creating cells lazily in a dictionary keyed by integer cell coordinate and raising
 * CellEventHandler. Cells are dropped with a Destroyed event once their list empties. ForEach,
 * Find and RemoveObjects walk the inclusive cell range of a query box. Intersect steps cell by
 * cell along a segment and hands each cell's objects to a caller-supplied test.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace GalneLor
{
    public class CPlaneGrid
    {
        /// <summary>
        /// The callback gets the object, the segment endpoints and the current limit on t, where 0
        /// is inStart and 1 is inEnd. It returns true on a hit and may lower ioT to that hit's t.
        /// Circle2Df.GetIntersect has the same segment and ioT shape.
        /// </summary>
        public delegate bool DlgIntersectObject(Object inObj, Vector2Df inStart, Vector2Df inEnd, ref float ioT);

        public event EventHandler<CPlaneGridCellEventArgs> CellEventHandler;
        /// <summary>
        /// Inverse cell size, so converting a coordinate to a cell is a multiply.
        /// </summary>
        readonly Vector2Df _vInvCellSize;

        /// <summary>
        /// Union of every box passed to AddObject; deletions do not shrink it, only Clear resets
        /// it.
        /// </summary>
        Rect2Df _boundbox = new Rect2Df();
        /// <summary>
        /// Cells exist only after an object is added; delete paths remove them when empty.
        /// </summary>
        readonly Dictionary<Vector2Di, CPlaneGridCell> _dicCells = new Dictionary<Vector2Di, CPlaneGridCell>();

        // Локал для ForEach функций, чтобы не делать NEW в рантайме каждый раз.
        readonly HashSet<Object> _usedObject = new HashSet<Object>();


        public CPlaneGrid(Vector2Df inCellSize)
        {
            _vInvCellSize = new Vector2Df(1 / inCellSize.x, 1 / inCellSize.y);
        }


        public CPlaneGrid(float inCellWidth, float inCellHeight)
        {
            _vInvCellSize = new Vector2Df(1 / inCellWidth, 1 / inCellHeight);
        }


        public void Clear()
        {
            _dicCells.Clear();
            // Cells are dropped here without Destroyed events.
            _boundbox = new Rect2Df();
        }
        
        
        public List<Rect2Df> GetCellRects()
        {
            return _dicCells.Select(c => c.Value.GetRect()).ToList();
        }


        public Vector2Df GetCellSize()
        {
            return new Vector2Df(1 / _vInvCellSize.x, 1 / _vInvCellSize.y);
        }


        public void AddObject(Object inObject, Rect2Df inBBox)
        {
            // The corner cells give an inclusive range: with cell size 10, left 5 and right 25
            // cover columns 0..2. A right edge of exactly 20 still floors to column 2.
            _boundbox.Update(inBBox);

            // положение координат (float делит на int
            Vector2Di vTL = GetCellCoords(inBBox.left, inBBox.top);
            Vector2Di vBR = GetCellCoords(inBBox.right, inBBox.bottom);

            Vector2Di vCoords = new Vector2Di();

            for (vCoords.y = vTL.y; vCoords.y <= vBR.y; ++vCoords.y)
            {
                for (vCoords.x = vTL.x; vCoords.x <= vBR.x; ++vCoords.x)
                {
                    // Reset for each cell, since GetOrCreateCell only ever sets the flag to true.
                    bool bWasCreate = false;
                    CPlaneGridCell cell = GetOrCreateCell(vCoords, ref bWasCreate);
                    // No duplicate check: adding the same object twice lists it twice in the cell.
                    cell.Objects.Add(inObject);

                    if (bWasCreate)
                    {
                        RaisePlaneGridCellEvent(PlaneGridCellEventType.Create, cell);
                    }
                }
            }
        }


        /// <summary>
        /// The box must cover the same cells used when the object was added; cells outside it keep
        /// the object. List.Remove drops one occurrence per cell.
        /// </summary>
        public void DeleteObject(Object in_Object, Rect2Df in_BBox)
        {
            // положение координат (float делит на int
            Vector2Di vTL = GetCellCoords(in_BBox.left, in_BBox.top);
            Vector2Di vBR = GetCellCoords(in_BBox.right, in_BBox.bottom);

            Vector2Di vCoords = new Vector2Di();

            for (vCoords.y = vTL.y; vCoords.y <= vBR.y; ++vCoords.y)
            {
                for (vCoords.x = vTL.x; vCoords.x <= vBR.x; ++vCoords.x)
                {
                    CPlaneGridCell cell = GetCell(vCoords);

                    if (cell != null)
                    {
                        cell.Objects.Remove(in_Object);
                        CheckOnDeleteCell(cell);
                    }
                }
            }
        }


        void RaisePlaneGridCellEvent(PlaneGridCellEventType in_EventType, CPlaneGridCell in_Cell)
        {
            CPlaneGridCellEventArgs eventArgs = new CPlaneGridCellEventArgs(in_Cell, in_EventType);

            if (CellEventHandler != null)
            {
                CellEventHandler(this, eventArgs);
            }
        }


        /// <summary>
        /// Calls action once per distinct object even when it spans several cells. The action must
        /// not call ForEach on this grid, because the inner call clears the shared set. It must not
        /// change a cell's list either, since List.ForEach then throws.
        /// </summary>
        public void ForEach(Rect2Df inBBox, Action<Object> action)
        {
            Vector2Di vTL = GetCellCoords(inBBox.left, inBBox.top);
            Vector2Di vBR = GetCellCoords(inBBox.right, inBBox.bottom);
            
            // Используюем _usedObject, чтобы не делать new при поиске.
            _usedObject.Clear();

            Vector2Di vCoords = new Vector2Di();

            for(vCoords.y = vTL.y; vCoords.y <= vBR.y; ++vCoords.y)
            {
                for(vCoords.x = vTL.x; vCoords.x <= vBR.x; ++vCoords.x)
                {
                    CPlaneGridCell cell = GetCell(vCoords);

                    if (cell != null)
                    {
                        cell.Objects.ForEach(o =>
                        {
                            if (_usedObject.Contains(o))
                                return;
                            action(o);
                            _usedObject.Add(o);
                        });
                    }
                }
            }

            _usedObject.Clear();
        }
        

        /// <summary>
        /// Returns the first match in cell order, rows of y outer and x inner, not the one nearest
        /// any point; null when nothing matches.
        /// </summary>
        public Object Find(Rect2Df inBBox, Predicate<Object> match)
        {
            Vector2Di vTL = GetCellCoords(inBBox.left, inBBox.top);
            Vector2Di vBR = GetCellCoords(inBBox.right, inBBox.bottom);

            Vector2Di vCoords = new Vector2Di();

            for (vCoords.y = vTL.y; vCoords.y <= vBR.y; ++vCoords.y)
            {
                for (vCoords.x = vTL.x; vCoords.x <= vBR.x; ++vCoords.x)
                {
                    CPlaneGridCell cell = GetCell(vCoords);

                    if (cell != null)
                    {
                        Object foundObject = cell.Objects.Find(match);

                        if (foundObject != null)
                            return foundObject;
                    }
                }
            }

            return null;
        }


        /// <summary>
        /// Removes matches only from the cells of this box; an object spanning beyond it stays in
        /// its other cells.
        /// </summary>
        public void RemoveObjects(Rect2Df inBBox, Predicate<Object> match)
        {
            Vector2Di vTL = GetCellCoords(inBBox.left, inBBox.top);
            Vector2Di vBR = GetCellCoords(inBBox.right, inBBox.bottom);

            Vector2Di vCoords = new Vector2Di();

            for (vCoords.y = vTL.y; vCoords.y <= vBR.y; ++vCoords.y)
            {
                for (vCoords.x = vTL.x; vCoords.x <= vBR.x; ++vCoords.x)
                {
                    CPlaneGridCell cell = GetCell(vCoords);

                    if (cell != null)
                    {
                        cell.Objects.RemoveAll(match);
                        // Drops the cell and raises Destroyed when the removal emptied it.
                        CheckOnDeleteCell(cell);
                    }
                }
            }
        }


        CPlaneGridCell GetCell(Vector2Di inCellCoords)
        {
            CPlaneGridCell outCell;
            if (_dicCells.TryGetValue(inCellCoords, out outCell))
                return outCell;
            return null;
        }


        CPlaneGridCell GetOrCreateCell(Vector2Di inCellCoords, ref bool outWasCreate)
        {
            CPlaneGridCell cell = GetCell(inCellCoords);

            if (cell != null)
                return cell;

            // Only set on creation; the caller supplies false.
            outWasCreate = true;

            // Built as a new Vector2Di, so the dictionary key and the cell's Coord are not the
            // loop variable AddObject keeps incrementing.
            Vector2Di vCellCoords = new Vector2Di(inCellCoords);
            cell = new CPlaneGridCell(vCellCoords, this);
            _dicCells.Add(vCellCoords, cell);

            return cell;
        }


        void CheckOnDeleteCell(CPlaneGridCell in_Cell)
        {
            if (in_Cell.Objects.Count == 0)
            {
                // Raised while the cell is still in the dictionary.
                RaisePlaneGridCellEvent(PlaneGridCellEventType.Destroyed, in_Cell);
                _dicCells.Remove(in_Cell.Coord);
            }
        }


        /// <summary>
        /// Floor rather than truncation keeps negative coordinates in the right cell: with cell
        /// width 10, x = -3 gives -0.3, which is cell -1. Values past the int range are clamped so
        /// the cast cannot overflow.
        /// </summary>
        Vector2Di GetCellCoords(float inLocalX, float inLocalY)
        {
            float fX = inLocalX * _vInvCellSize.x;
            float fY = inLocalY * _vInvCellSize.y;

            int x;
            if (fX > int.MaxValue)
            {
                x = int.MaxValue - 1;
            }
            else if (fX < -int.MaxValue)
            {
                x = -int.MaxValue;
            }
            else
            {
                x = (int)Math.Floor(fX);
            }

            int y;
            if (fY > int.MaxValue)
            {
                y = int.MaxValue - 1;
            }
            else if (fY < -int.MaxValue)
            {
                y = -int.MaxValue;
            }
            else
            {
                y = (int)Math.Floor(fY);
            }

            return new Vector2Di(x, y);
        }


        /// <summary>
        /// Walks the cells the segment crosses, in order from inStart, while t &lt; ioT, with t in
        /// segment units. Each cell's objects are tested against the whole segment. A hit that
        /// lowers ioT ends the walk at the nearest hit's cell. Returns true if any test reported a
        /// hit; an object spanning several cells may be tested more than once.
        /// </summary>
        public bool Intersect(Vector2Df inStart, Vector2Df inEnd, ref float ioT, DlgIntersectObject inIntersectObject)
        {
            bool bRes = false;

            Vector2Df vDir = inEnd - inStart;
            float length = vDir.Length();
            // A zero-length segment returns false and leaves ioT unchanged.
            if (Math.Abs(length) < 0.00001f)
                return false;

            Vector2Df vCellSize = new Vector2Df(1 / _vInvCellSize.x, 1 / _vInvCellSize.y);

            bool bDirX = vDir.x >= 0.0f;
            bool bDirY = vDir.y >= 0.0f;

            // старт
            Vector2Di vCellCoords = GetCellCoords(inStart.x, inStart.y);
            Vector2Df vCurrPos = new Vector2Df(inStart);

            float t = 0.0f;
            while (t < ioT)
            {
                CPlaneGridCell cell = GetCell(vCellCoords);

                // пересечение с объектами в ячейке cell
                if (cell != null)
                {
                    // A ref parameter cannot be captured by a lambda, so the limit goes through a
                    // local and is written back afterwards.
                    float fTo = ioT;
                    cell.Objects.ForEach(o =>
                    {
                        if (inIntersectObject(o, inStart, inEnd, ref fTo))
                            bRes = true;
                    });
                    ioT = fTo;
                }

                // посчитаем в какую сторону нам нужно перескочить,
                // чтобы попасть в ячейку с новыми объектами
                int nextLineX = vCellCoords.x;
                // Moving in +x, the next boundary is the right edge (index + 1); otherwise it is
                // the current cell's left edge.
                if (bDirX)
                    nextLineX++;

                // расстояние до следующей ячейки по X
                float deltaXPos = nextLineX * vCellSize.x - vCurrPos.x;
                // Parameter distance to that boundary. Example: cell 10, segment (5,5)→(25,5):
                // deltaX = 5 and tMaxX = 5/20 = 0.25. With vDir.y = 0, tMaxY is +infinity, so the
                // step is horizontal, reaching column 1 at t = 0.25 and column 2 at 0.75. The next
                // step gives t = 1.25, which ends the loop when ioT is 1.
                float tMaxX = deltaXPos / vDir.x;

                int nextLineY = vCellCoords.y;
                if (bDirY)
                    nextLineY++;

                // расстояние до следующей ячейки по Y
                float deltaYPos = nextLineY * vCellSize.y - vCurrPos.y;
                float tMaxY = deltaYPos / vDir.y;

                // перемещаемся в другую ячейку по горизонтали или вертикали
                bool bHorizontally = tMaxX < tMaxY;

                if (bHorizontally)
                {
                    t += tMaxX;
                    vCurrPos.x += deltaXPos;
                    vCurrPos.y += tMaxX * vDir.y;

                    if (bDirX)
                    {
                        vCellCoords.x += 1;
                    }
                    else
                    {
                        vCellCoords.x -= 1;
                    }

                }
                else
                {
                    t += tMaxY;
                    vCurrPos.y += deltaYPos;
                    vCurrPos.x += tMaxY * vDir.x;

                    if (bDirY)
                    {
                        vCellCoords.y += 1;
                    }
                    else
                    {
                        vCellCoords.y -= 1;
                    }
                }
            }

            return bRes;
        }
    }
}
