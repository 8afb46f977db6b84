/*
 * Hands every camera that is about to draw this water tile to the reflection and water components,
 * so they can prepare for that camera. The components are looked up once in Start unless already
 * assigned in the inspector. Because the class runs in edit mode, scene-view cameras trigger the
 * calls too.
 */
using UnityEngine;
namespace UnityStandardAssets.Water
{
    [ExecuteInEditMode]  
    public class WaterTile : MonoBehaviour
    {
        public PlanarReflection reflection;
        public WaterBase waterBase;

        public void Start () {
            AcquireComponents();
        }
        /// <summary>
        /// The tile's own components are checked only when it has no parent, so a parent that lacks
        /// one leaves that field null and the call for it is skipped.
        /// </summary>
        private void AcquireComponents() {
            if( !reflection ) {
                if( transform.parent ) {
                    reflection = transform.parent.GetComponent<PlanarReflection>();
                }
                else {
                    reflection = transform.GetComponent<PlanarReflection>();
                }
            }
            if( !waterBase ) {
                if( transform.parent ) {
                    waterBase = transform.parent.GetComponent<WaterBase>();
                }
                else {
                    waterBase = transform.GetComponent<WaterBase>();
                }
            }
        }
        /// <summary>
        /// Camera.current here is the camera rendering this tile right now.
        /// </summary>
        public void OnWillRenderObject() {
            if( reflection ) {
                reflection.WaterTileBeingRendered( transform, Camera.current );
            }
            if( waterBase ) {
                waterBase.WaterTileBeingRendered( transform, Camera.current );
            }
        }
    }
}
