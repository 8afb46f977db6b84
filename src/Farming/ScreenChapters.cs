/*
 * A screen that holds the list of chapter buttons shown on it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Farming
{
    public class ScreenChapters : Screen
    {
        public List<ChapterButton> buttons;
    }
}
