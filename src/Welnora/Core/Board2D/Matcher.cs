/*
 * Finds connected groups of matching figures with a breadth-first flood fill over the board. A
 * Matcher steps from a figure's cell to each offset in matchNeighbours, following cells whose
 * figures match the starting figure. It returns the group only when the group reaches
 * minFigureCount. MultiMatcher collects every Matcher on the same game object and can override
 * their minimums. It merges their results without duplicates, so several offset sets can be
 * combined.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace Welnora.Core.Board2D
{
    public class Matcher : MonoBehaviour
    {
        public Vector2[] matchNeighbours = new Vector2[] { };
        public int minFigureCount = 3; 
        private List<Figure> _matchedFigures = new List<Figure>();

        public Matcher()
        {
        }

        /// <summary>
        /// Example: with offsets (1,0) and (-1,0) and minFigureCount 3, a row of three matching
        /// figures returns all three, while a pair returns an empty list.
        /// </summary>
        public List<Figure> findMatch(Figure figure)
        {
            _matchedFigures = new List<Figure>();

            var nextCells = new List<Cell>();
            var skippedCells = new List<Cell>();

            nextCells.Add(figure.cell);

            while (nextCells.Count > 0)
            {
                // Taking First and then calling RemoveAt(0) makes nextCells behave as a first-in,
                // first-out queue.
                var currentCell = nextCells.First();
                nextCells.RemoveAt(0);
                _matchedFigures.Add(currentCell.figure);

                for (var j = 0; j < this.matchNeighbours.Count(); j++)
                {
                    var neighbourCell = currentCell.neighbourhood.get(this.matchNeighbours[j]);

                    // Each candidate is compared with the starting figure, not the current one.
                    // The skipped and queued checks keep any cell from being visited twice.
                    if (neighbourCell != null &&
                        !skippedCells.Contains(neighbourCell) &&
                        !nextCells.Contains(neighbourCell) &&
                        neighbourCell.figure != null &&
                        neighbourCell.figure.matches(figure))
                    {
                        nextCells.Add(neighbourCell);
                    }
                }
                skippedCells.Add(currentCell);
            }

            // A group that is too small yields an empty list rather than null.
            if (_matchedFigures.Count < this.minFigureCount)
            {
                this._matchedFigures.Clear();
            }
            return _matchedFigures;
        }
    }

    [RequireComponent(typeof(Matcher))]
    public class MultiMatcher : MonoBehaviour
    {
        /// <summary>
        /// Zero leaves each Matcher's own minimum in place; a positive value overwrites the minimum
        /// of every Matcher found.
        /// </summary>
        public int minFigureCount = 0;
        private Matcher[] _matchers;
        private List<Figure> _matchedFigures = new List<Figure>();

        public MultiMatcher()
        {
        }

        void Awake()
        {
            this.initMatchers();
        }

        private void initMatchers()
        {
            _matchers = this.GetComponents<Matcher>();

            if (minFigureCount > 0)
            {
                foreach (var matcher in _matchers)
                {
                    matcher.minFigureCount = this.minFigureCount;
                }
            }
        }

        public List<Figure> findMatch(Figure figure)
        {
            // This lazy initialisation covers calls made before Awake has run.
            if (_matchers == null)
                this.initMatchers();

            _matchedFigures = new List<Figure>();
            foreach (Matcher matcher in _matchers)
            {
                _matchedFigures.AddRange(matcher.findMatch(figure));
            }
            // Distinct removes figures that more than one matcher found.
            _matchedFigures = _matchedFigures.Distinct().ToList();
            return _matchedFigures;
        }

        /// <summary>
        /// Runs every matcher from every given figure; the Distinct below merges overlapping
        /// groups.
        /// </summary>
        public List<Figure> findMatch(List<Figure> figures)
        {
            if (_matchers == null)
                this.initMatchers();

            _matchedFigures = new List<Figure>();
            foreach (var figure in figures)
            {
                foreach (Matcher matcher in _matchers)
                {
                    _matchedFigures.AddRange(matcher.findMatch(figure));
                }
            }
            _matchedFigures = _matchedFigures.Distinct().ToList();
            return _matchedFigures;
        }
    }

}
