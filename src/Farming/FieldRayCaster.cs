/*
 * Periodically casts a ray straight down from the object's position. When the ray strikes a
 * collider carrying a FieldCell, the caster's tool type decides whether FieldEvents.CellWasTuched
 * is raised. Seeders raise it only when their seed product is in storage, and harvesters only
 * while storage is under its limit or a partly filled product matches the current harvester type.
 * Other tool types always raise it. A cast that hits nothing tells the employee controller to stop
 * its action, and the last hit segment is kept for an editor gizmo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Farming;

namespace Farming
{
    public class FieldRayCaster : MonoBehaviour
    {
        public enum FieldRayCasterType
        {
            Plow, Humidifier, ManureSpreader, Seeder, Harvester, HaulmRemover, Leveler, Compactor
        }

        public enum HarvesterType
        {
            Wheet, Sunflower, Corn, Potato, Beetroot, Fruit, RedGrapes, GreenGrapes, Silos, Bale, None
        }

        /// <summary>
        /// Seconds between casts, limited to 0.05 to 1 in the inspector. At 0.2 and 60 frames per
        /// second, a ray is cast about every 12th frame.
        /// </summary>
        [Header("RayCast set up")]
        [Space(10)]
        [Range(0.05f, 1f)]
        public float RayCastInterval;
        public LayerMask layerToHit;       

        /// <summary>
        /// Gates both the timed casts and the gizmo; while it is false, Update does nothing and the
        /// timer stops.
        /// </summary>
        public bool isActive;

        [Header("RayCast info")]
        public FieldCell currentCellTarget;
        public ChangeMeshUV currentMeshUV;
        public FieldRayCasterType currentRayCaster;
        /// <summary>
        /// Crop the harvester currently accepts. CastRay switches it when a partly filled storage
        /// product maps to a type listed in possibleHarvestTypes.
        /// </summary>
        public HarvesterType currentHarvesterType;

        /// <summary>
        /// Endpoints of the last successful cast, zeroed on a miss; only OnDrawGizmos reads them.
        /// </summary>
        private Vector3 RayStartPos;
        private Vector3 RayEndPos;
        private float timer;

        private Seeds _seeds;

        /// <summary>
        /// Caches the Seeds component on this object. Unity's bool conversion treats a destroyed
        /// component as false, so the component is looked up again after destruction.
        /// </summary>
        Seeds seeds
        {
            get 
            {
                if (!_seeds)
                {
                    _seeds = GetComponent<Seeds>();
                }

                return _seeds;
            }
        }

        private Harvester _harvester;

        /// <summary>
        /// Caches the first Harvester found anywhere under this object's root, so the caster can
        /// sit on a different child of the vehicle than the harvester.
        /// </summary>
        Harvester harvester
        {
            get
            {
                if (!_harvester)
                {
                    _harvester = transform.root.GetComponentInChildren<Harvester>();
                }

                var h = GetComponent<Harvester>();

                return _harvester;
            }
        }

        /// <summary>
        /// Crops this harvester may switch to when its storage is full; a product outside this list
        /// leaves currentHarvesterType unchanged.
        /// </summary>
        public List<HarvesterType> possibleHarvestTypes = new List<HarvesterType>();

        /// <summary>
        /// Single reused ray that points down; CastRay only moves its origin.
        /// </summary>
        Ray tempRay = new Ray(Vector3.zero, Vector3.down);

        // Update is called once per frame
        void Update()
        {
            // Adds up frame time and casts once the total reaches the interval. The timer is set
            // back to zero rather than reduced by the interval, so leftover time is dropped.
            if (isActive)
            {
                timer += Time.deltaTime;
                if (timer >= RayCastInterval)
                {
                    timer = 0;
                    CastRay(transform.position, layerToHit);
                }
            }
        }

        /// <summary>
        /// Casts up to 1000 units down on the given layers. A miss leaves the RaycastHit at its
        /// default, so a zero hit point is read as no hit.
        /// </summary>
        void CastRay(Vector3 rayStartPos, LayerMask layer)
        {
            tempRay.origin = rayStartPos;

            RaycastHit hit;
            Physics.Raycast(tempRay, out hit, 1000, layer);

            if (hit.point != Vector3.zero)
            {
                var cell = hit.collider.GetComponent<FieldCell>();
                
                RayStartPos = rayStartPos;
                RayEndPos = hit.point;

                // Per-axis distance of the hit from the struck collider's transform position, made
                // absolute; this is the offset passed to listeners.
                Vector3 absV3 = hit.point - hit.collider.transform.position;
                absV3.x = Mathf.Abs(absV3.x);
                absV3.y = Mathf.Abs(absV3.y);
                absV3.z = Mathf.Abs(absV3.z);

                if (absV3.x < 0 || absV3.y < 0 || absV3.z < 0 )
                {
                    Debug.Log("hit.collider.transform.position: " + hit.collider.transform.position);
                    Debug.Log("hit.point: " + hit.point);
                    Debug.Log("absV3: " + absV3);
                }
              
                if (cell != null)
                {
                    switch (currentRayCaster)
                    {
                        // Seeding needs a chain of checks: Seeds with a plant on this object, a
                        // Seeder under the root, its item storage, and a stored product whose type
                        // equals the seed type the Seeder maps from the plant type. Any missing
                        // link skips the event.
                        case FieldRayCasterType.Seeder:
                            if (seeds)
                            {
                                var seeder = transform.root.GetComponentInChildren<Seeder>();
                                if (seeder)
                                {
                                    var iStorage = seeder.itemStorage;
                                    if (iStorage)
                                    {
                                        if (seeds.plant != null)
                                        {
                                            if (iStorage.Contains(x => x.productType == seeder.GetProductSeedsTypeByPlantType(seeds.plant.type)))
                                            {
                                                FieldEvents.CellWasTuched.Invoke(cell, absV3, this, seeds.plant);
                                            }
                                        }
                                    }
                                }
                               
                            }                            
                            break;
                        case FieldRayCasterType.Harvester:
                            if (harvester)
                            {
                                var storage = harvester.GetStorage();

                                if (storage)
                                {
                                    // Below the product limit the cell is reported at once, with
                                    // no seed plant.
                                    if (storage.GetProductCount() < storage.maxProductCount)
                                    {
                                        FieldEvents.CellWasTuched.Invoke(cell, absV3, this, null);                                        
                                    }
                                    else
                                    {
                                        // At the limit, harvesting continues only if some stored
                                        // product is not full. That product's type is mapped to a
                                        // harvester type and adopted when allowed, and the event
                                        // fires only when currentHarvesterType matches the
                                        // product.
                                        if (storage.isHaveNotFullProducts())
                                        {
                                            ProductType curHarvestType = storage.GetOnOfNotFullProducts().productType;
                                            HarvesterType storageHarvestType = Field.GetHarvesterTypeByProductType(curHarvestType);
                                            if (storageHarvestType != HarvesterType.None)
                                            {
                                                if (possibleHarvestTypes.Contains(storageHarvestType))
                                                {
                                                    currentHarvesterType = storageHarvestType;
                                                }
                                            }

                                            if (Field.IsEquelsHarvesterTypeAndProductType(currentHarvesterType, curHarvestType))
                                            {
                                                FieldEvents.CellWasTuched.Invoke(cell, absV3, this, null);
                                            }

                                        }
                                    }
                                }
                            }
                            break;
                        // Every other tool type reports the cell without further checks.
                        default:
                            FieldEvents.CellWasTuched.Invoke(cell, absV3, this, null);
                            break;
                    }
                }
            }
            else
            {
                // On a miss the gizmo endpoints are cleared, and the employee controller's off
                // action runs if one is registered.
                RayStartPos = Vector3.zero;
                RayEndPos = Vector3.zero;
             
                EmployesController ec = MainController.instance.GetController<EmployesController>();
                if (ec.EmployeeOffAction != null)
                {
                    ec.EmployeeOffAction();
                }
            }
        }

        /// <summary>
        /// Draws the last cast as a red line in the scene view, only while active and after a hit.
        /// </summary>
        void OnDrawGizmos()
        {
            if (RayStartPos != Vector3.zero && RayEndPos != Vector3.zero && isActive)
            {
                Gizmos.color = Color.red;
                Gizmos.DrawLine(RayStartPos, RayEndPos);
            }
        }        
    }
}
