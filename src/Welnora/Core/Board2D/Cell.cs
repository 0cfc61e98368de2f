/*
 * Models a board cell that holds at most one figure, knows its integer grid coordinates and keeps
 * a small grid of nearby cells. Setting the grid position also sets the cell's position to the
 * grid coordinates multiplied by the size the cell has at that moment. Assigning a figure links
 * the figure back to the cell, and takeFigure breaks both links. CellNeighbourhood stores cells in
 * a rows-by-cols array addressed by offsets from its centre. It ignores writes to offsets that
 * fall outside the grid and returns null when reading them.
 */
using System.Collections.Generic;
using UnityEngine;
using Welnora.Core.Utils;

namespace Welnora.Core.Board2D
{
    public class Cell : Primitive2D
    {
        private Figure _figure;
        private Vector2 _positionOnBoard;
        private CellNeighbourhood _neighbours;
        /// <summary>
        /// This field is exposed to Unity serialization; this class only reads it and never assigns
        /// it.
        /// </summary>
        [SerializeField]
        private bool _blocked;

        public Cell()
        {
        }

        /// <summary>
        /// Example: with size (64,64), assigning positionOnBoard (2,3) sets position to (128,192).
        /// </summary>
        public Vector2 positionOnBoard
        {
            get
            {
                return _positionOnBoard;
            }
            set
            {
                _positionOnBoard = value;
                Vector2 size = this.size;
                this.position = new Vector2(this._positionOnBoard.x * size.x, this._positionOnBoard.y * size.y);
            }
        }

        /// <summary>
        /// The getter truncates the stored y to an int. The setter goes through positionOnBoard
        /// with the current col, so position is recomputed as well.
        /// </summary>
        public int row
        {
            get
            {
                return (int)this._positionOnBoard.y;
            }
            set
            {
                this.positionOnBoard = new Vector2(this.col, value);
            }
        }

        public int col
        {
            get
            {
                return (int)this._positionOnBoard.x;
            }
            set
            {
                this.positionOnBoard = new Vector2(value, this.row);
            }
        }

        public Figure figure
        {
            get
            {
                return this._figure;
            }
            set
            {
                // Assigning null clears only this side of the link. The old figure still points at
                // this cell, which is why takeFigure clears the figure's side too.
                this._figure = value;
                if (this._figure != null)
                    this._figure.cell = this;
            }
        }

        /// <summary>
        /// Removes and returns the figure, clearing the link in both directions; returns null when
        /// the cell is empty.
        /// </summary>
        public Figure takeFigure()
        {
            var oldFigure = _figure;
            if (oldFigure != null)
            {
                this.figure = null;
                oldFigure.cell = null;
            }
            return oldFigure;
        }

        public CellNeighbourhood neighbourhood
        {
            get
            {
                return this._neighbours;
            }
            set
            {
                this._neighbours = value;
            }
        }

        public bool blocked
        {
            get
            {
                return this._blocked;
            }
        }
    }

    public class CellNeighbourhood
    {
        /// <summary>
        /// The array is indexed [row, col], while the helper methods take col before row.
        /// </summary>
        private Cell[,] _cells;
        private int _rows;
        private int _cols;

        public CellNeighbourhood(int rows, int cols)
        {
            this._rows = rows;
            this._cols = cols;
            this._cells = new Cell[this._rows, this._cols];
        }

        private bool validCoord(int col, int row)
        {
            return (col >= 0 && col < this._cols
                && row >= 0 && row < this._rows);
        }

        private void set(int col, int row, Cell cell)
        {
            if (this.validCoord(col, row))
                this._cells[row, col] = cell;
        }

        /// <summary>
        /// Offsets are relative to the centre and are shifted by half of each dimension using
        /// integer division. Example: a 3x3 grid has an indent of (1,1), so offset (-1,0) lands at
        /// col 0, row 1. Offset (2,0) becomes col 3 and is silently ignored.
        /// </summary>
        public void set(Vector2 position, Cell cell)
        {
            Vector2 indent = new Vector2(this._cols / 2, this._rows / 2);
            position += indent;
            this.set((int)position.x, (int)position.y, cell);
        }

        private Cell get(int col, int row)
        {
            if (this.validCoord(col, row))
                return this._cells[row, col];
            return null;
        }

        /// <summary>
        /// Applies the same centre shift as set; an out-of-range offset returns null rather than
        /// throwing.
        /// </summary>
        public Cell get(Vector2 position)
        {
            Vector2 indent = new Vector2(this._cols / 2, this._rows / 2);
            position += indent;
            return this.get((int)position.x, (int)position.y);
        }

        /// <summary>
        /// Returns the live array itself, so changes made by callers affect this neighbourhood.
        /// </summary>
        public Cell[,] cells
        {
            get
            {
                return this._cells;
            }
        }

        public void clear()
        {
            for (int row = 0; row < this._rows; row++)
            {
                for (int col = 0; col < this._cols; col++)
                {
                    this._cells[row, col] = null;
                }
            }
        }

        /// <summary>
        /// Builds a new list on every call from the non-null slots, in row-major order.
        /// </summary>
        public List<Cell> allNeighbours
        {
            get
            {
                var neighbours = new List<Cell>();
                for (int row = 0; row < this._rows; row++)
                {
                    for (int col = 0; col < this._cols; col++)
                    {
                        var tempCell = this._cells[row, col];
                        if (tempCell != null)
                            neighbours.Add(tempCell);
                    }
                }
                return neighbours;
            }
        }
    }
}
