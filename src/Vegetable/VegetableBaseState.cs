/*
 * Defines the contract for vegetable states, whose enter, update and exit hooks each receive the
 * VegetableStateManager. It also defines a ready state that keeps a Vegetable reference but leaves
 * all three hooks empty.
 */
using UnityEngine;

namespace Vegetable
{
    public abstract class VegetableBaseState
    {
        public abstract void EnterState(VegetableStateManager vegetable);
        public abstract void UpdateState(VegetableStateManager vegetable);

        public abstract void ExitState(VegetableStateManager vegetable);
    }
    

    public class VegetableReadyState : VegetableBaseState
    {
        /// <summary>
        /// Set once in the constructor and not changed afterward.
        /// </summary>
        private Vegetable _vegetable;

        public VegetableReadyState(Vegetable vegetable)
        {
            _vegetable = vegetable;
        }
        
        public override void EnterState(VegetableStateManager vegetable)
        { 
        }

        public override void ExitState(VegetableStateManager vegetable)
        {
        }

        public override void UpdateState(VegetableStateManager vegetable)
        {
         }
    }
}
