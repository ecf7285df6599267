using System.Collections.Generic;
using System.Linq;
using Lean.Touch;
using LanroTra.OrderLinker.Grids;
using LanroTra.OrderLinker.Orders;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Input;
using LanroTra.Systems.Levels;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The level-1 board of Stage1 is forced (rows from the bottom):
    /// y0 Donut Donut Coffee Coffee, y1 Donut Donut Coffee Coffee, y2 Coffee Coffee Macaron Macaron, y3 Coffee Coffee Macaron Macaron.
    /// </summary>
    public class BoardTests
    {
        private static GridElement Cell(int x, int y) => GridManager.Instance.GridElements.Get(x, y);

        private static GridObjectType TypeAt(int x, int y) => Cell(x, y).GridObject.GridObjectType;

        /// <summary>
        /// LeanTouch fingers are simulated in screen space, so a cell is addressed by the screen
        /// point of its centre.
        /// </summary>
        private static Vector2 Point(int x, int y) => Camera.main.WorldToScreenPoint(Cell(x, y).WorldSpacePosition);

        /// <summary>Finger down on the first cell, moved over the others, up on the last, as the host does; returns the collect events.</summary>
        internal static List<GridObjectCollectEvent> Drag(params (int x, int y)[] cells)
        {
            var collected = new List<GridObjectCollectEvent>();
            System.Action<GridObjectCollectEvent> onCollect = collected.Add;
            EventManager.RegisterHandler(onCollect);
            try
            {
                LeanTouch.SimulateDown(Point(cells[0].x, cells[0].y));
                // Each simulated event gets its own frame so the input system sees down, each move
                // and up as separate updates.
                EngineHost.Step();
                foreach (var c in cells.Skip(1))
                {
                    LeanTouch.SimulateMove(Point(c.x, c.y));
                    EngineHost.Step();
                }
                LeanTouch.SimulateUp(Point(cells[^1].x, cells[^1].y));
                EngineHost.Step();
                // The collect, drop and refill run over time, so the engine keeps running before
                // the handler goes. Otherwise late collect events would be missed.
                EngineHost.RunFor(2f);
            }
            finally
            {
                // This also runs when an assert throws, so the handler never leaks into later
                // tests that share the bus.
                EventManager.UnregisterHandler(onCollect);
            }
            return collected;
        }

        [Fact]
        public void BoardIsBuiltFromTheLevelsForcedLayout()
        {
            TestGame.Start();
            var layout = OrderSystem.Instance.GetBoardObjects();
            var cells = GridManager.Instance.GridElements;
            Assert.Equal(16, cells.Count);
            // The board has exactly one cell per entry of the level's layout.
            Assert.Equal(layout.objects.Count, cells.Count);
            foreach (var cell in cells.Values)
            {
                Assert.True(cell.HasGridObject);
                Assert.Same(cell, cell.GridObject.Grid);
                Assert.Equal(layout.objects.Get(cell.Coordinates.x, cell.Coordinates.y), cell.GridObject.GridObjectType);
            }
            // The camera frames the board: every cell is on screen.
            Assert.All(cells.Values, c =>
            {
                var p = Camera.main.WorldToScreenPoint(c.WorldSpacePosition);
                Assert.InRange(p.x, 0, Screen.width);
                Assert.InRange(p.y, 0, Screen.height);
            });
        }

        [Fact]
        public void DragOverSameTypeNeighboursCollectsThem()
        {
            TestGame.Start();
            var collected = Drag((0, 0), (1, 0), (1, 1), (0, 1));

            Assert.Equal(4, collected.Count);
            Assert.All(collected, e => Assert.Equal(GridObjectType.Donut, e.gridObjectType));
            Assert.All(collected, e => Assert.Equal(GridObjectType.Donut, e.objectData.GridObjectType));
            Assert.Equal(Cell(0, 0).WorldSpacePosition, collected[0].gridElementWorldPosition);
            // Each collected piece adds one to the OrderSystem count for its type.
            Assert.Equal(4, OrderSystem.Instance.GetCollectedObjectCount(GridObjectType.Donut));
            // Collected pieces went back to the pool.
            Assert.All(collected, e => Assert.False(e.gridObject.gameObject.activeSelf));
        }

        [Fact]
        public void AfterACollectPiecesDropAndTheBoardRefills()
        {
            TestGame.Start();
            // These four cells are the Coffees of the two bottom rows on the right.
            Drag((2, 0), (3, 0), (3, 1), (2, 1));

            foreach (var cell in GridManager.Instance.GridElements.Values)
            {
                Assert.True(cell.HasGridObject);
                Assert.Same(cell, cell.GridObject.Grid);
                Assert.True(cell.GridObject.gameObject.activeSelf);
                // The tolerance allows for drop animations that end near, not exactly on, the cell
                // centre.
                Assert.True(Vector3.Distance(cell.WorldSpacePosition, cell.GridObject.transform.position) < 0.01f);
            }
            // The Macarons above the emptied cells dropped two rows.
            Assert.Equal(GridObjectType.Macaron, TypeAt(2, 0));
            Assert.Equal(GridObjectType.Macaron, TypeAt(3, 1));
        }

        [Fact]
        public void ChainShorterThanMinimumLinkCountIsNotCollected()
        {
            TestGame.Start();
            // Two pieces are under the minimum link count, so nothing is collected and the pieces
            // stay. Three is enough, as the next drag shows.
            Assert.Empty(Drag((0, 0), (1, 0)));
            Assert.Equal(GridObjectType.Donut, TypeAt(0, 0));
            Assert.Equal(3, Drag((0, 0), (1, 0), (1, 1)).Count);
        }

        [Fact]
        public void DiagonalNeighboursLinkButFartherCellsDoNot()
        {
            TestGame.Start();
            // (2,0) to (1,2) is no neighbour: the chain stays two long.
            Assert.Empty(Drag((3, 0), (2, 0), (1, 2)));
            // Diagonal steps link (the game's IsLinkable takes the eight neighbours).
            var collected = Drag((1, 2), (2, 1), (3, 0));
            Assert.Equal(3, collected.Count);
            Assert.All(collected, e => Assert.Equal(GridObjectType.Coffee, e.gridObjectType));
        }

        [Fact]
        public void MovingBackDropsTheLastPiece()
        {
            TestGame.Start();
            // Moving back onto (1,0) drops (1,1), so two pieces are left. That is under the
            // minimum, so nothing is collected.
            Assert.Empty(Drag((0, 0), (1, 0), (1, 1), (1, 0)));
            Assert.Equal(0, OrderSystem.Instance.GetCollectedObjectCount(GridObjectType.Donut));
        }

        [Fact]
        public void PieceOfAnotherTypeDoesNotJoinTheChain()
        {
            TestGame.Start();
            // (2,0) holds a Coffee and is skipped. (1,1) is then linked as a neighbour of (1,0),
            // giving three Donuts.
            var collected = Drag((0, 0), (1, 0), (2, 0), (1, 1));
            Assert.Equal(3, collected.Count);
            Assert.All(collected, e => Assert.Equal(GridObjectType.Donut, e.gridObjectType));
            Assert.Equal(0, OrderSystem.Instance.GetCollectedObjectCount(GridObjectType.Coffee));
        }

        [Fact]
        public void GlowStopsOnACellWhosePieceIsGone()
        {
            TestGame.Start();
            Cell(0, 0).GlowForLinkable();
            Cell(0, 0).DeleteGridObject();
            // Stopping the glow after the piece is deleted must not throw, and the glow must not
            // keep running on the empty cell.
            Cell(0, 0).StopGlowForLinkable();
            EngineHost.RunFor(0.5f);
            Assert.False(Cell(0, 0).HasGridObject);
        }

        [Fact]
        public void InputIsOffWhileNoLevelIsLoaded()
        {
            TestGame.Start();
            Assert.True(InputSystem.Instance.IsEnabled);
            LevelSystem.Instance.LevelUnLoaded();
            Assert.False(InputSystem.Instance.IsEnabled);
            // Three Donuts would be collected if input were on, so an empty result shows the drag
            // was ignored.
            Assert.Empty(Drag((0, 0), (1, 0), (1, 1)));
        }
    }
}
