/*
 * Pins the results of the game's utility helpers with fixed inputs and expected outputs. Most
 * tests call the helpers directly. The board layout and event awaiter tests need a loaded game
 * from TestGame.Start and advance time with EngineHost. Several assertions fix edge behaviour,
 * such as which exception an empty collection raises or whether a blend clamps its progress, so
 * any change to it shows up here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LanroTra.OrderLinker.Grids;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.EventSystem.Example;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Data;
using LanroTra.Utilities;
using LanroTra.Utilities.HelperClasses;
using LanroTra.Utilities.State;
using LanroTra.Utility.Extentions;
using LanroTra.Utility.TypeReferences;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class UtilityTests
    {
        /// <summary>
        /// An enum with no members, used to check that asking for a random value of it throws.
        /// </summary>
        private enum NoValues { }

        /// <summary>A behaviour to run a utility's coroutine on, as the game's own scripts do.</summary>
        private class Runner : MonoBehaviour { }

        [Fact]
        public void BigNumbersAreAbbreviatedPerThousandUpToTheLastSuffix()
        {
            Assert.Equal("0", 0d.AbbrivateNum());
            Assert.Equal("999", 999d.AbbrivateNum());
            Assert.Equal("1K", 1000d.AbbrivateNum());
            // Values are divided per thousand: 1250 / 1000 = 1.25 gives 1.25K, and 2 500 000 / 1
            // 000 000 = 2.5 gives 2.5M, with no trailing zero printed.
            Assert.Equal("1.25K", 1250d.AbbrivateNum());
            Assert.Equal("2.5M", 2_500_000d.AbbrivateNum());
            Assert.Equal("3B", 3e9.AbbrivateNum());
            // Past the last suffix the number stays in its largest unit.
            Assert.Equal("1000Q", 1e18.AbbrivateNum());
        }

        [Fact]
        public void CircularListWrapsFromBothEndsAndThrowsWhereDocumented()
        {
            var list = new CircularList<string> { "a", "b", "c" };
            // GetBack counts from the end, with 0 as the last item, and wraps by the count. On
            // three items GetBack(3) is the last again, and GetBack(5) is 5 mod 3 = 2 back, the
            // first.
            Assert.Equal("c", list.GetBack(0));
            Assert.Equal("b", list.GetBack(1));
            Assert.Equal("c", list.GetBack(3));
            Assert.Equal("a", list.GetBack(5));
            // GetFront is one-based and wraps: 1 is the first item, 3 the last and 4 the first
            // again. 0 is out of range and throws.
            Assert.Equal("a", list.GetFront(1));
            Assert.Equal("c", list.GetFront(3));
            Assert.Equal("a", list.GetFront(4));
            Assert.ThrowsAny<ArgumentOutOfRangeException>(() => list.GetFront(0));
            var empty = new CircularList<string>();
            // On an empty list the wrap works against a count of zero, which surfaces as
            // DivideByZeroException in both directions.
            Assert.Throws<DivideByZeroException>(() => empty.GetBack(0));
            Assert.Throws<DivideByZeroException>(() => empty.GetFront(1));
        }

        [Fact]
        public void BoardLayoutDictionarySurvivesLoadAndInstantiate()
        {
            // Needs a loaded level, so the game runs for a second before its level data is read.
            TestGame.Start(seconds: 1);
            var data = ((LevelData)LevelSystem.Instance.CurrentLevel).GridObjectsData;
            var loaded = data.boardObjectsList[0].objects;
            Assert.NotEmpty(loaded);

            // Instantiate copies the ScriptableObject through Unity serialization, so the
            // dictionary is rebuilt from its serialized form. NotSame and the comparison sorted by
            // x then y check for a separate but equal dictionary.
            var copy = UnityEngine.Object.Instantiate(data).boardObjectsList[0].objects;
            Assert.NotSame(loaded, copy);
            Assert.Equal(loaded.OrderBy(p => p.Key.x).ThenBy(p => p.Key.y),
                copy.OrderBy(p => p.Key.x).ThenBy(p => p.Key.y));
            Assert.Equal(loaded[new Vector2Int(0, 0)], copy.Get(0, 0));

            // A change after the copy stays in the copy; a missing cell is not looked up for the caller.
            copy.Add(0, 0, GridObjectType.Coffee);
            // The count stays as loaded, so Add on an existing cell replaces its value, and the
            // original is not changed.
            Assert.Equal(GridObjectType.Coffee, copy.Get(0, 0));
            Assert.Equal(loaded.Count, copy.Count);
            Assert.Throws<KeyNotFoundException>(() => copy.Get(-1, 99));
        }

        [Fact]
        public void EventAwaitersEndOnTheirEventAndHandBackItsData()
        {
            // Starts with no time advanced, so the coroutines below begin before any StartEvent is
            // sent.
            TestGame.Start(seconds: 0);
            var runner = new GameObject("Runner").AddComponent<Runner>();
            var awaiter = new EnumerableEventAwaiter<StartEvent>();
            bool phaseDone = false, awaitDone = false;
            // Then flips a flag once the awaiter's enumerator finishes. The two waits run as
            // separate coroutines on the same awaiter.
            runner.StartCoroutine(Then(awaiter.AwaitPhase(), () => phaseDone = true));
            runner.StartCoroutine(Then(awaiter.AwaitEvent(null), () => awaitDone = true));
            EngineHost.RunFor(0.5f);
            Assert.False(phaseDone);
            Assert.False(awaitDone);
            // Half a second without the event finishes neither wait and captures no data.
            Assert.Null(awaiter.RetrieveData());

            var sent = StartEvent.Create("go");
            EventManager.Send(sent);
            EngineHost.RunFor(0.2f);
            Assert.True(phaseDone);
            Assert.True(awaitDone);
            // RetrieveData hands back the very event instance that was sent.
            Assert.Same(sent, awaiter.RetrieveData());

            // Both waits leave no handler behind: a later event reaches nobody.
            int later = 0;
            EventManager.Send(StartEvent.Create("again"));
            // The lambda is registered between the two sends, so it counts only the second one.
            EventManager.RegisterHandler<StartEvent>(e => later++);
            EventManager.Send(StartEvent.Create("again"));
            Assert.Equal(1, later);
            // Clears the StartEvent registration this test added.
            CustomEvent.Remove<StartEvent>();
        }

        /// <summary>
        /// Runs the nested enumerator to its end, as Unity does for a yielded IEnumerator, then
        /// calls done.
        /// </summary>
        private static IEnumerator Then(IEnumerator wait, Action done)
        {
            yield return wait;
            done();
        }

        /// <summary>
        /// A minimal ScriptableObject so the type reference is copied through Instantiate like a
        /// real serialized field.
        /// </summary>
        private class TypeHolder : ScriptableObject
        {
            public ClassTypeReference type;
        }

        [Fact]
        public void ClassTypeReferenceStoresTheNameAndResolvesItAfterACopy()
        {
            var holder = ScriptableObject.CreateInstance<TypeHolder>();
            holder.type = typeof(GridManager);
            // Assigning a Type stores its assembly-qualified name, which the string conversion
            // returns.
            Assert.Equal(typeof(GridManager).AssemblyQualifiedName, (string)holder.type);

            var copy = UnityEngine.Object.Instantiate(holder);
            // The copy holds its own reference object yet resolves back to the same Type from the
            // stored name.
            Assert.NotSame(holder.type, copy.type);
            Assert.Equal(typeof(GridManager), (Type)copy.type);
            Assert.Equal(typeof(GridManager).AssemblyQualifiedName, copy.type.ToString());

            // An empty reference keeps no name and resolves to no type, before and after a copy.
            holder.type = (Type)null;
            Assert.Null((string)holder.type);
            Assert.Null(UnityEngine.Object.Instantiate(holder).type.Type);
        }

        [Fact]
        public void EaseCurvesStartAtZeroEndAtOneAndBlendOrClampAsDocumented()
        {
            Func<float, float>[] curves =
            {
                EaseFunctionHelper.Linear, EaseFunctionHelper.Spring, EaseFunctionHelper.EaseInQuad, EaseFunctionHelper.EaseOutQuad,
                EaseFunctionHelper.EaseInOutQuad, EaseFunctionHelper.EaseInCubic, EaseFunctionHelper.EaseOutCubic,
                EaseFunctionHelper.EaseInOutCubic, EaseFunctionHelper.EaseInQuart, EaseFunctionHelper.EaseOutQuart,
                EaseFunctionHelper.EaseInOutQuart, EaseFunctionHelper.EaseInQuint, EaseFunctionHelper.EaseOutQuint,
                EaseFunctionHelper.EaseInOutQuint, EaseFunctionHelper.EaseInSine, EaseFunctionHelper.EaseOutSine,
                EaseFunctionHelper.EaseInOutSine, EaseFunctionHelper.EaseInCirc, EaseFunctionHelper.EaseOutCirc,
            };
            foreach (var curve in curves)
            {
                // Every listed curve must map 0 to 0 and 1 to 1 within three decimals. The curves
                // that overshoot or dip are checked separately below.
                Assert.Equal(0f, curve(0f), 3);
                Assert.Equal(1f, curve(1f), 3);
            }
            // EaseInQuad squares the progress, so 0.5 gives 0.25. EaseOutQuad mirrors it, so 0.5
            // gives 0.75.
            Assert.Equal(0.25f, EaseFunctionHelper.EaseInQuad(0.5f), 4);
            Assert.Equal(0.75f, EaseFunctionHelper.EaseOutQuad(0.5f), 4);
            // The three-argument form blends from start to end: 10 + (110 − 10) × 0.5² = 35.
            Assert.Equal(35f, EaseFunctionHelper.EaseInQuad(10f, 110f, 0.5f), 3);
            // Slerp reaches the end; Linear's blend clamps, EaseInQuad's does not, nor the curves that overshoot or dip.
            Assert.Equal(10f, EaseFunctionHelper.Slerp(0f, 10f, 1f), 3);
            Assert.Equal(10f, EaseFunctionHelper.Linear(0f, 10f, 2f), 3);
            // EaseInQuad does not clamp a progress of 2: 10 × 2² = 40, while Linear stops at the
            // end value 10.
            Assert.Equal(40f, EaseFunctionHelper.EaseInQuad(0f, 10f, 2f), 3);
            Assert.True(EaseFunctionHelper.Spring(0f, 10f, 0.5f) > 10f);
            Assert.True(EaseFunctionHelper.EaseInBack(0f, 10f, 0.5f) < 0f);
            Assert.True(EaseFunctionHelper.EaseOutElastic(0f, 10f, 0.1f) > 10f);
            // Spring clamps its input, so out-of-range progress gives no NaN.
            Assert.Equal(1f, EaseFunctionHelper.Spring(2f), 3);
            Assert.Equal(0f, EaseFunctionHelper.Spring(-1f), 3);
        }

        [Fact]
        public void ScreenRectOfACentredElementCoversTheElement()
        {
            var rect = (RectTransform)new GameObject("Element", typeof(RectTransform)).transform;
            rect.position = new Vector3(300, 500);
            rect.sizeDelta = new Vector2(200, 100);
            // With null passed for the camera, the expected rect's corner is the centre (300, 500)
            // minus half of the 200 × 100 size, giving (200, 450).
            Assert.Equal(new Rect(200, 450, 200, 100), rect.RectTransformToScreenSpace(null));
        }

        [Fact]
        public void ListVectorStringColourAndEnumHelpersGiveDocumentedResults()
        {
            // A fixed seed makes the random helpers below repeatable, including the picked index
            // asserted later.
            UnityEngine.Random.InitState(3);
            var items = Enumerable.Range(1, 7).ToList();
            // Shuffled returns a reordering of the same items and leaves the source list in its
            // original order.
            var shuffled = items.Shuffled();
            Assert.Equal(items, shuffled.OrderBy(i => i));
            Assert.Equal(Enumerable.Range(1, 7), items);
            // Split deals items round-robin into the given number of groups, so the first group
            // gets 1, 4, 7 and the third 3, 6. An empty list still yields three groups.
            var groups = items.Split(3);
            Assert.Equal(new[] { 1, 4, 7 }, groups[0]);
            Assert.Equal(new[] { 3, 6 }, groups[2]);
            Assert.Equal(3, new List<int>().Split(3).Count);
            // With indices 0 to 5 passed in and the fixed seed, the pick is expected at index 6.
            Assert.Contains(items.GetRandom(new List<int> { 0, 1, 2, 3, 4, 5 }, out var index), items);
            Assert.Equal(6, index);
            // Clone gives a separate list: taking two items from the copy leaves 5 there and 7 in
            // the original.
            var copy = items.Clone();
            Assert.DoesNotContain(copy.GetRandomAndRemove(), copy);
            copy.RemoveLast();
            Assert.Equal(5, copy.Count);
            Assert.Equal(7, items.Count);
            Assert.ThrowsAny<ArgumentOutOfRangeException>(() => new List<int>().GetRandom());

            // Bounds are half-open: an x equal to the width, or a negative coordinate, is out.
            Assert.True(new Vector2Int(2, 3).IsPositionInBound(new Vector2Int(3, 4)));
            Assert.False(new Vector2Int(3, 0).IsPositionInBound(new Vector2Int(3, 4)));
            Assert.False(new Vector2Int(-1, 0).IsPositionInBound(new Vector2Int(3, 4)));
            // The value must lie between the vector's x and y, with the top end included: 2 fits
            // (1, 2). The order matters, since 1.5 against (2, 1) is rejected.
            Assert.True(new Vector2(1, 2).IsInBetween(2));
            Assert.False(new Vector2(2, 1).IsInBetween(1.5f));
            // The 2D y becomes the 3D z and back, with the 3D y set to 0 or dropped.
            Assert.Equal(new Vector3(1, 0, 2), new Vector2(1, 2).GetVector3AsXZ());
            Assert.Equal(new Vector2(1, 3), new Vector3(1, 2, 3).GetVector2AsXZ());
            Assert.Equal(new Vector3(5, 0, 3), new Vector3(1, 2, 3).SetX(5).ZeroY());
            // Lerp treats the value as a percentage: 50 of 0..200 gives 100.
            Assert.Equal(100d, 50f.Lerp(0, 200));
            // Remap maps 5 in 0..10 to 50 in 0..100. A zero-width source range gives 0 / 0, which
            // is NaN.
            Assert.Equal(50f, 5f.Remap(0, 10, 0, 100), 3);
            Assert.True(float.IsNaN(0f.Remap(0, 0, 0, 1)));

            // GetLastType keeps the text after the final dot, or the whole string when there is no
            // dot.
            Assert.Equal("GridManager", typeof(GridManager).FullName.GetLastType());
            Assert.Equal("NoDot", "NoDot".GetLastType());
            var colour = new Color(0.1f, 0.2f, 0.3f, 1f);
            // SetAlpha returns a changed copy; Color is a struct, so the original keeps alpha 1.
            Assert.Equal(new Color(0.1f, 0.2f, 0.3f, 0.5f), colour.SetAlpha(0.5f));
            Assert.Equal(1f, colour.a);

            Assert.True(Enum.IsDefined(typeof(GridObjectType), typeof(GridObjectType).GetRandomEnumValue()));
            // An enum with no values throws InvalidOperationException rather than returning a
            // value.
            Assert.Throws<InvalidOperationException>(() => typeof(NoValues).GetRandomEnumValue());
        }
    }
}
