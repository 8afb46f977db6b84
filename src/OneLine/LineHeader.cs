/*
 * Two header styles, None at zero and Short at one.
 */
using UnityEngine;

namespace OneLine
{
    public enum LineHeader { None, Short }
}
