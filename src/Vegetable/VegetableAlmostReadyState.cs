/*
 * Implements a VegetableBaseState whose only behaviour is a console log on entry. UpdateState and
 * ExitState do nothing, and the constructor keeps the Vegetable it is given.
 */
using UnityEngine;

namespace Vegetable
{
    public class VegetableAlmostReadyState : VegetableBaseState
    {
        private Vegetable _vegetable;

        public VegetableAlmostReadyState(Vegetable vegetable)
        {
            _vegetable = vegetable;
        }

        public override void EnterState(VegetableStateManager vegetable)
        {
            // Writes this line to the Unity console each time the state is entered.
            Debug.Log("ENTER STATE ALMOST READY");
        }

        public override void UpdateState(VegetableStateManager vegetable)
        {
        }

        public override void ExitState(VegetableStateManager vegetable)
        {
        }
    }
}
