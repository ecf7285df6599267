/*
 * Plain data types for a claim order: its state, the UI fields listed for it, a three-ingredient
 * recipe and a look. None of them holds any logic.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.OrderLinker.Orders
{
    /// <summary>
    /// Claim-order model read by ClaimOrderOnboardingModule. This game deals no claim orders.
    /// </summary>
    public class ClaimOrder
    {
        public OrderSystem.OrderState OrderState;
        /// <summary>
        /// The only field that starts non-null; Faculty and PureOrder stay null until something
        /// sets them.
        /// </summary>
        public List<ClaimOrderField> OrderUIList = new List<ClaimOrderField>();
        public Recipe Faculty;
        public Look PureOrder;
    }

    public class Recipe
    {
        public Ingredient IngredientFirst;
        public Ingredient IngredientSecond;
        public Ingredient IngredientThird;
    }

    public class Ingredient
    {
        public string NameTKey;
    }

    public class Look
    {
        public Component QualityRendererUI;
        public Component FacultyRenderer;
        public Component ItemRenderer;
        public int LevelNumber;
    }

    /// <summary>
    /// Ready is the single value, so it is also the default of any OrderLine field.
    /// </summary>
    public enum OrderLine
    {
        Ready
    }
}
