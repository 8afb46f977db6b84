/*
 * At start, sizes the square cells and the spacing of a GridLayoutGroup to fit the rect, using
 * rows and the grid's constraintCount as the column count.
 */
using UnityEngine;
using UnityEngine.UI;

    public class DynamicGrid : MonoBehaviour
    {
        public int rows;
        public float percentOfCells = 0.8f;

        private void Start()
        {
            RectTransform rec = GetComponent<RectTransform>();
            GridLayoutGroup grid = GetComponent<GridLayoutGroup>();

            int cellheight = (int)(rec.rect.height * percentOfCells) / rows;
            int cellwidth = (int)(rec.rect.width * percentOfCells) / grid.constraintCount;

            int minValue = Mathf.Min(cellheight, cellwidth);

            grid.cellSize = new Vector2(minValue, minValue);

            // Example: a 1000×600 rect with 0.8, 3 rows and 4 columns gives cells of min(160, 200)
            // = 160, spaceCoof 6 and spacing 24.
            int spaceCoof = (int)(minValue / (percentOfCells * 30f));


            grid.spacing = new Vector2(spaceCoof * 4, spaceCoof * 4);
        }
}
