/*
 * A piece on the board that points back to its cell and reaches other figures through that cell's
 * neighbourhood. Assigning cell calls the cellSet hook so subclasses can react. Matching compares
 * color strings. Because the base color is empty, plain figures all match each other. Both
 * neighbours and isNeighbour scan the whole neighbourhood grid, so they require the figure to sit
 * in a cell whose neighbourhood is set.
 */
using System.Collections.Generic;
using UnityEngine;
using Welnora.Core.Utils;

namespace Welnora.Core.Board2D
{
    public class Figure : Primitive2D
    {
        private bool _selected;
        protected Cell _cell;

        public Figure()
        {
        }

        private void Awake()
        {
            this._selected = false;
        }

        public Cell cell
        {
            get
            {
                return this._cell;
            }
            set
            {
                this._cell = value;
                this.cellSet();
            }
        }

        protected virtual void cellSet()
        {
        }

        public virtual void select(bool selected = true)
        {
            this._selected = selected;
        }

        public virtual string color()
        {
            return string.Empty;
        }

        public virtual bool matches(Figure figure)
        {
            // Throws if figure is null; two figures match when their color strings are equal.
            return this.color() == figure.color();
        }

        public List<Figure> neighbours
        {
            get
            {
                // Empty slots in the neighbourhood are skipped, but a cell without a figure adds a
                // null entry, so the list can contain nulls.
                var cells = this._cell.neighbourhood.cells;
                var cols = cells.GetLength(1);
                var rows = cells.GetLength(0);
                var figures = new List<Figure>();
                for (int row = 0; row < rows; row++)
                {
                    for (int col = 0; col < cols; col++)
                    {
                        if (cells[row, col] != null)
                            figures.Add(cells[row, col].figure);
                    }
                }
                return figures;
            }
        }

        /// <summary>
        /// Compares by reference. Passing null returns true if any neighbouring cell is empty.
        /// </summary>
        public bool isNeighbour(Figure figure)
        {
            var cells = this._cell.neighbourhood.cells;

            var rows = cells.GetLength(0);
            var cols = cells.GetLength(1);
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    var cell = cells[row, col];
                    if (cell)
                    {
                        if (cell.figure == figure)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Clears the link on both sides, the cell's figure and this figure's cell; does nothing
        /// when the figure is not placed.
        /// </summary>
        public void detach()
        {
            if (_cell)
            {
                _cell.figure = null;
                cell = null;
            }
        }
    }
}
