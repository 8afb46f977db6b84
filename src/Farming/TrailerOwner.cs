/*
 * Attaches a nearby trailer or implement to a vehicle and detaches it again, handling its physics,
 * joint, UI buttons and camera mode. Attach takes the first item in range, releases it from any
 * previous owner, parents it here, aligns its pivot to ItemAnchor and joins it to the vehicle's
 * rigidbody. Detach reverses this and leaves the item kinematic with its horizontal position
 * frozen. The activate button follows what the attached item's storage holds, and the addon
 * switches off when that storage is full or empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Farming {
public class TrailerOwner : SomeOwner, MoveblePart {

    public Transform ItemAnchor;

    public SphereCollider interactZone;

    public override Item GetFirstItem () {
        if (itemsToInteract.Count > 0) {
            return itemsToInteract[0];
        }

        return null;
    }

    /// <summary>
    /// Runs only when an item is in range and nothing is attached yet.
    /// </summary>
    [ContextMenu ("Add trailer to Car")]
    public override void Attach () {
        if (itemsToInteract.Count > 0 && currentItem == null) {
            currentItem = GetFirstItem ();
            currentItem.SetMarkActive (false);
            // An item still held by another owner is released first, so it is not attached to two
            // owners.
            if (currentItem.GetComponentInParent<SomeOwner> ()) {
                currentItem.GetComponentInParent<SomeOwner> ().Detach ();
            }
            currentItem.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
            currentItem.GetComponent<Rigidbody> ().isKinematic = false;
            currentItem.transform.localRotation = transform.root.localRotation;
            currentItem.transform.parent = transform; // - Переведем в локальные координаты

            currentItem.transform.position = ItemAnchor.transform.position; // - Ставим на прицеп
            // Example: with the anchor at height 1 and the pivot at 0.5 after the previous step,
            // the item moves up by 0.5, which puts the pivot on the anchor.
            currentItem.transform.position += ItemAnchor.transform.position - currentItem.pivot.position; // - Смещаем относительно стаффа
            // The vehicle is found by walking up from the item, which is now a child of this
            // owner.
            currentItem.GetComponent<ConfigurableJoint> ().connectedBody = this.GetComponentInParentInVehicle<Vehicle> (currentItem.transform).GetComponent<Rigidbody> (); // - Соединяем с машиной

            // clear trailer from near items
            itemsToInteract.Remove (itemsToInteract[0]);

            sc.ShowRemoveTrailerButton (currentItem.itemType);
            sc.HideAddTrailerButton ();

            CheckActivateButton ();

            movingParts = currentItem.GetComponent<VehicleController> ();

            if (attachItem != null) {
                attachItem(currentItem.itemType, currentItem);
            }

            // init truck trailer
            if (currentItem.GetComponent<RCCTruckTrailer>()) {
                currentItem.GetComponent<RCCTruckTrailer> ().carController = GetComponentInParent<RCCCarControllerV2>();
            }

            if (currentItem.isActivateOnAttach) {
                AddonActivate();
            }

            Camera.main.GetComponent<RCCCarCamera> ().isWithTrailer = true;
        }
    }

    /// <summary>
    /// An owner under a MultiOwner leaves the button decision to that MultiOwner.
    /// </summary>
    public override void CheckActivateButton () {
        if (GetComponentInParent<MultiOwner>()) {
            GetComponentInParent<MultiOwner>().CheckActivateButton();
        } else {
            SimpleCheckActivateButton();
        }
    }

    public void SimpleCheckActivateButton () {
        // Nothing changes unless an item is attached and has a FieldRayCaster below it.
        if (currentItem && currentItem.GetComponentInChildren<FieldRayCaster> ()) {

            if (currentItem.itemType == ItemType.Trailer0 || currentItem.itemType == ItemType.Trailer1 || currentItem.itemType == ItemType.Trailer2) {
                var storage = currentItem.GetComponent<ItemStorage> ();

                if (storage) {
                    // Any seedling in storage enables the button.
                    if (storage.Contains (x => x.productType == ProductType.SeedlingFruit) ||
                        storage.Contains (x => x.productType == ProductType.SeedlingRedGrapes) ||
                        storage.Contains (x => x.productType == ProductType.SeedlingGreenGrapes)) {
                        sc.ShowActivateAddonButton ();
                        sc.SetActivateButtonInteractable (true);
                    } else {
                        // With a harvester below this owner, the button stays usable while there
                        // is free room or a partly filled product, and a full storage switches the
                        // addon off. Without seedlings or a harvester, the buttons stay as they
                        // were.
                        if (GetComponentInChildren<Harvester> ()) {
                            sc.ShowActivateAddonButton ();
                            sc.SetActivateButtonInteractable (storage.GetProductCount () != storage.maxProductCount || storage.isHaveNotFullProducts());
                            if (storage.GetProductCount () == storage.maxProductCount && !storage.isHaveNotFullProducts()) {
                                AddonDeactivate ();
                                (MainController.instance.GetController<Farming.GUIController> ().FindScreen<Farming.ScreenMessages> () as Farming.ScreenMessages).Show_MSG ("Storage full");
                            }
                        }
                    }
                }
            } else {
                // Other items need stock: the button is usable when there is no storage or at
                // least one product, and an empty storage switches the addon off.
                sc.ShowActivateAddonButton ();
                var storage = currentItem.GetComponent<ItemStorage> ();
                sc.SetActivateButtonInteractable (!storage || storage && currentItem.GetComponent<ItemStorage> ().GetProductCount () > 0);
                if (storage && storage.GetProductCount () == 0) {
                    AddonDeactivate ();
                    (MainController.instance.GetController<Farming.GUIController> ().FindScreen<Farming.ScreenMessages> () as Farming.ScreenMessages).Show_MSG ("Resources expended");
                }
            }
        }
    }

    /// <summary>
    /// Expects an item to be attached. The item becomes kinematic with its X and Z position frozen,
    /// so it stays where it was left.
    /// </summary>
    [ContextMenu ("Remove trailer from car")]
    public override void Detach () {
        AddonDeactivate ();
        currentItem.transform.parent = null;
        currentItem.GetComponent<ConfigurableJoint> ().connectedBody = null;
        Rigidbody rb;

        // A Rigidbody is added if it is missing, so the settings below always have a body to act
        // on.
        if (currentItem.gameObject.GetComponent<Rigidbody> () == null) {
            rb = (currentItem.gameObject.AddComponent<Rigidbody>());
        } else {
            rb = currentItem.gameObject.GetComponent<Rigidbody> ();
        }

        rb.isKinematic = true;
        rb.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;

        if (deattachItem != null) {
            deattachItem(currentItem.itemType, currentItem);
        }

        if (currentItem.GetComponent<RCCTruckTrailer>()) {
            currentItem.GetComponent<RCCTruckTrailer>().carController = null;
        }

        currentItem.SetMarkActive (true);
        currentItem = null;
        movingParts = null;

        sc.HideRemoveTrailerButton ();
        sc.HideActivateAdoonButton ();
        // With currentItem cleared, the simple check returns without touching the buttons.
        CheckActivateButton ();

        Camera.main.GetComponent<RCCCarCamera> ().isWithTrailer = false;
    }

    // Рекурсивный поиск компонента сверху
    T GetComponentInParent<T> (Transform child) where T: Item {

        // Searches upward, starting at child's parent rather than child itself, and returns null
        // once no parent is left.
        Transform parent = child.transform.parent;

        if (parent != null) {
            if (parent.GetComponent<T> ()) {
                return (parent.GetComponent<T> ());
            } else {
                return (GetComponentInParent<T> (parent));
            }
        }

        return null;
    }

    /// <summary>
    /// The same upward search, for Vehicle components.
    /// </summary>
    T GetComponentInParentInVehicle<T> (Transform child) where T : Vehicle {

        Transform parent = child.transform.parent;

        if (parent != null) {
            if (parent.GetComponent<T> ()) {
                return (parent.GetComponent<T> ());
            } else {
                return (GetComponentInParentInVehicle<T> (parent));
            }
        }

        return null;
    }

    /// <summary>
    /// Waits three seconds, then logs the name of each collider passed in.
    /// </summary>
    System.Collections.IEnumerator cr_DropPart (Rigidbody rb, Collider[] cols) {
        yield return new WaitForSeconds (3);

        foreach (var col in cols) {
            Debug.Log (col.name);
        }
    }

    public override void AddonActivate () {
        base.AddonActivate ();
    }

    public override void AddonDeactivate () {
        base.AddonDeactivate ();
    }

    /// <summary>
    /// Returns false as soon as a key holds the same value in both dictionaries. Every key of
    /// oldParts must exist in newParts, or the indexer throws. Example: {a: true} against {a:
    /// false} gives true, and an empty oldParts also gives true.
    /// </summary>
    public bool isAllKeysDifferent (Dictionary<string, bool> oldParts, Dictionary<string, bool> newParts) {
        foreach (var oldPart in oldParts) {
            if (newParts[oldPart.Key].Equals (oldPart.Value)) {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Assigns the plant to every active Seeds component under this object.
    /// </summary>
    public void SetPlant (Plant plant) {
        Seeds[] seeds = GetComponentsInChildren<Seeds> ();

        foreach (var seed in seeds) {
            seed.plant = plant;
        }
    }

    private void OnEnable () {
        // Reaching either angle limit on any VehicleController calls ResetMoving.
        VehicleController.OnAngleMax += ResetMoving;
        VehicleController.OnAngleMin += ResetMoving;
    }

    /// <summary>
    /// Unsubscribing here keeps the static events from calling an owner that is disabled or
    /// destroyed.
    /// </summary>
    private void OnDisable () {
        VehicleController.OnAngleMax -= ResetMoving;
        VehicleController.OnAngleMin -= ResetMoving;
    }

    public override void SetActiveZone (bool value) {
        interactZone.enabled = value;
    }
}
}
