/*
 * A singleton trigger that raises TileReachedBoardEndEvent each time a 2D collider tagged "Tile"
 * enters it; colliders with any other tag are ignored.
 */
using System;
using UnityEngine;

namespace Welnora.Rush.Gameplay {
    public class BoardEndCheckLine : MonoBehaviour {
        public static BoardEndCheckLine Instance { get; private set; }

        public event Action TileReachedBoardEndEvent = () => { };

        void Awake()
        {
            Instance = this;
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            if (other.tag == "Tile")
            {
                TileReachedBoardEndEvent();
            }
        }
    }
}
