/*
 * Declares lists of named float input elements for vertical axes, horizontal axes and buttons;
 * nothing here reads or fills them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Farming
{
    public class InputController : Controller
    {
        public List<InputElement> joi_v;
        public List<InputElement> joi_h;
        public List<InputElement> buttons;
    }
}

public class InputElement
{
    public string name;
    public float value;

    public void Update()
    {
    }
}
