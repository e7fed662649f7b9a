/*
 * Implements a VegetableBaseState with empty enter, update and exit overrides, so moving into or
 * out of it does nothing. The constructor only keeps the Vegetable it receives.
 */
using UnityEngine;

namespace Vegetable
{
    public class VegetablePlantedState : VegetableBaseState
    {
        private Vegetable _vegetable;

        public VegetablePlantedState(Vegetable vegetable)
        {
            _vegetable = vegetable;
        }

        public override void EnterState(VegetableStateManager vegetable)
        {
        }

        public override void UpdateState(VegetableStateManager vegetable)
        {
        }

        public override void ExitState(VegetableStateManager vegetable)
        {
        }
    }
}
