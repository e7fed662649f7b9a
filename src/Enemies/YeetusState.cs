/*
 * Declares two states: Running is zero and ThrowingSnowball is one.
 */
using UnityEngine;

namespace Enemies
{
    public enum YeetusState
    {
        Running,
        ThrowingSnowball
    }
}
