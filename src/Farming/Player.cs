/*
 * Drives the walking player from desktop and touch input and moves control into and out of
 * vehicles. Each physics step reads the axes, passes speed to footsteps and camera sway, then
 * moves, rotates, stops or jumps. Trigger contacts fill cols, which a half-second coroutine scans
 * for a Vehicle parent to show or hide the enter button. EnterCar hides the walker and hands
 * control, camera and UI to the vehicle in inZone. LeaveCar and ExitCar place the walker on nearby
 * ground and undo that, and ExitCar also gives the vehicle an AI controller for ten seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Footsteps;
using CnControls;
using System;

namespace Farming
{
    /// <summary>
    /// Global hooks raised on entering and leaving a vehicle; the empty delegate defaults let
    /// Invoke run when nothing has subscribed.
    /// </summary>
    public class VehicleEvents
    {
        public static Action<Vehicle> EnterCar=delegate { };
        public static Action<Vehicle> LeaveCar = delegate { };
    }

    public class Player : Entity {
        /// <summary>
        /// Cache behind the sc property, normally filled by the first zone check; EnterCar,
        /// LeaveCar and ExitCar also read this field directly, so sc must have been read at least
        /// once before they run.
        /// </summary>
        private ScreenControl _sc;


		public SphereCollider interructZone;
        /// <summary>
        /// Vehicle found by the zone check for the collider the player is touching; EnterCar enters
        /// this vehicle, and any trigger exit clears it.
        /// </summary>
        private Vehicle inZone;
        /// <summary>
        /// Colliders that entered the trigger and have not left, scanned in order by the zone
        /// check.
        /// </summary>
        public List<Collider> cols;
        public LayerMask TerrainLayer;
        /// <summary>
        /// Ground point last chosen for getting out of a vehicle, drawn as a gizmo.
        /// </summary>
        public Vector3 lastRayCastPoint;
        public bool OnGround = false;

		/// <summary>
		/// deadZone: axis values whose magnitude is at or below it count as zero, so with 0.25 an
		/// input of 0.2 is ignored and 0.3 moves.
		/// </summary>
		[Header("Control")]

		public float deadZone = 0.25f;

		private float horAxis;
		private float verAxis;
		private float jumpButton;
		private float attackButton;

		/// <summary>
		/// Set while moving so that Stop runs once, on the first step the vertical axis falls back
		/// inside the dead zone.
		/// </summary>
		private bool buttonWasPressed = false;

		/// <summary>
		/// Prefix for the saved keys, giving for example walkingPlayer followed by position.
		/// </summary>
		public string PrefsKey = "walkingPlayer";

		/// <summary>
		/// World direction of the current move, passed to Jump; it is zero when not moving forward
		/// or back.
		/// </summary>
		private Vector3 dir;
        private CharacterFootsteps footsteps;
        private CameraSwayer swayer;

        /// <summary>
        /// ItemTaker object of the entered vehicle, hidden while driving, then shown again and
        /// cleared on leaving.
        /// </summary>
        private GameObject itemTakerGO;

        /// <summary>
        /// Finds the control screen through the GUI controller on first use and caches it.
        /// </summary>
        private ScreenControl sc
        {
            get
            {
                if (_sc == null)
                {
                    _sc = MainController.instance.GetController<GUIController>().FindScreen<ScreenControl>()
                        as ScreenControl;
                }
                return _sc;
            }
        }

		public void Update()
		{
            // isTimeToCheck stays false while a check coroutine is waiting, so at most one runs at
            // a time and zones are rescanned about every half second.
            if (isTimeToCheck)
            {
                StartCoroutine(cr_CheckInterructZone());
            }
        }

        /// <summary>
        /// Re-arms the zone check, because deactivating the object stops a waiting coroutine and
        /// would otherwise leave isTimeToCheck false; also caches the footstep and sway components.
        /// </summary>
        public void OnEnable()
        {
            isTimeToCheck = true;
            if (!footsteps)
            {
                footsteps = GetComponent<CharacterFootsteps>();
            }

            if (!swayer)
            {
                swayer = GetComponent<CameraSwayer>();
            }
        }

        /// <summary>
        /// Input is read in FixedUpdate, so movement runs once per physics step.
        /// </summary>
        private void FixedUpdate()
        {
            GetInput();
        }

        private void GetInput()
		{
            // The move direction is reset each step, so a jump while standing gets a zero
            // direction.
            OnGround = isGround();

            dir.x = 0f;
            dir.y = 0f;
            dir.z = 0f;

		    float horAxisMobile = CnInputManager.GetAxis("Horizontal");
			float verAxisMobile = CnInputManager.GetAxis("Vertical");

            float horAxisDesktop = Input.GetAxis("Horizontal");
			float verAxisDesktop = Input.GetAxis("Vertical");
			float jumpDesktop = Input.GetAxis("Jump");
			float jumpMobile = CnInputManager.GetAxis("Jump");

			// Desktop input takes priority; the touch axis is used only when the desktop axis is
			// inside the dead zone.
			if (horAxisDesktop > deadZone || horAxisDesktop < -deadZone)
			{
				horAxis = horAxisDesktop;
			}
			else if (horAxisMobile > deadZone || horAxisMobile < -deadZone)
			{
				horAxis = horAxisMobile;
			}
			else
			{
				horAxis = 0.0f;
			}

			if (verAxisDesktop > deadZone || verAxisDesktop < -deadZone)
			{
				verAxis = verAxisDesktop;
			}
			else if (verAxisMobile > deadZone || verAxisMobile < -deadZone)
			{
				verAxis = verAxisMobile;
			}
			else
			{
				verAxis = 0.0f;
			}
            // Footsteps and sway receive the signed forward speed; the swayer uses its absolute
            // value.
            footsteps.speedByPlayer = verAxis * movementForce;
            swayer.speedFromPlayer = verAxis * movementForce;

			// Jump has no dead zone: any nonzero value from either source counts, with desktop
			// first.
			if (jumpDesktop != 0)
			{
				jumpButton = jumpDesktop;
			}
			else if (jumpMobile != 0)
			{
				jumpButton = jumpMobile;
			}
			else
			{
				jumpButton = 0.0f;
			}

			if (horAxis > deadZone || horAxis < -deadZone)
			{
				Rotate(rotationSpeed * horAxis);
			}

			// Forward and backward are exclusive; dir follows the current facing, so a jump
			// carries the move direction.
			if (verAxis > deadZone)
			{
				Move(Vector3.forward);
				dir = transform.rotation * Vector3.forward;
				buttonWasPressed = true;
			}

			if (verAxis < -deadZone)
			{
				Move(-1.0f * Vector3.forward);
				dir = -(transform.rotation * Vector3.forward);
				buttonWasPressed = true;
			}

			// Stop is called only on the step after movement ends, not on every idle step.
			if (verAxis <= deadZone && verAxis >= -deadZone && buttonWasPressed == true)
			{
				Stop();
				buttonWasPressed = false;
			}

			// Jump is requested on every physics step while the button reads above zero.
			if (jumpButton > 0.0f)
			{
                Debug.Log("Jump");
                if (Jump(dir))
				{
				}
			}
		}

        /// <summary>
        /// Every collider entering the trigger is recorded; the zone check decides whether it
        /// belongs to a vehicle.
        /// </summary>
        void OnTriggerEnter(Collider other)
        {
            cols.Add(other);
        }

        void OnTriggerExit(Collider other)
        {
            // Any exit clears inZone even if another vehicle collider is still in range; the next
            // zone check finds it again from cols.
            cols.Remove(other);
            inZone = null;
        }

        private bool isTimeToCheck=true; 
        /// <summary>
        /// Scans colliders in order and stops at the first one with a Vehicle ancestor, which
        /// becomes inZone and shows the enter button. Colliders without one hide the button and set
        /// inZone to null, so when colliders are present but none match, inZone ends null. With
        /// cols empty, inZone is left as it is.
        /// </summary>
        private IEnumerator cr_CheckInterructZone()
        {
            isTimeToCheck = false;
            if (cols.Count > 0)
            {
                foreach (Collider c in cols)
                {
                    inZone = GetVehicaleInParent(c.transform);
                    if (inZone != null)
                    {
                        sc.ShowEnterButton();
                        break;
                    }
                    else
                        sc.HideEnterButton();
                }
            }
            else
                sc.HideEnterButton();

            // Waits half a second before letting Update start the next scan.
            yield return new WaitForSeconds(0.5f);
            isTimeToCheck = true;
        }

        /// <summary>
        /// Walks up from the parent, not the collider itself, and returns the nearest ancestor with
        /// a Vehicle, or null at the root; a Vehicle on the collider's own object is not found.
        /// </summary>
        private Vehicle GetVehicaleInParent(Transform child)
        {
            Transform parent;
            parent = child.transform.parent;
            if (parent != null)
            {
                if (parent.GetComponent<Vehicle>())
                {
                    return parent.GetComponent<Vehicle>();

                }
                else
                {
                    return GetVehicaleInParent(parent);
                }
            }
            else
            {
                return null;
                
            }
        }

		/// <summary>
		/// Entering needs a vehicle in range and no current car.
		/// </summary>
		[ContextMenu("Enter car")]
		public void EnterCar()
		{
			if (inZone != null && MainController.instance.GetController<PlayerController>().currentCar == null)
			{
                // While isEmployee is set, as ExitCar does for ten seconds, entering is refused
                // and only the buttons are reset.
                if (MainController.instance.GetController<PlayerController>().isEmployee)
                {
                    _sc.HideExitButton();
                    _sc.ShowEnterButton();
                    return;
                }

                Debug.Log(inZone.name);
                MainController.instance.GetController<PlayerController>().currentCar = inZone;

                SomeOwner owner = MainController.instance.GetController<PlayerController>().currentCar.GetComponent<SomeOwner>();
                if (owner != null)
                {
                    owner.SetActiveZone(true);
                }

                // Deactivating the walker stops its waiting zone-check coroutine; OnEnable re-arms
                // the check when the walker returns.
                gameObject.SetActive(false);
                // Shows the item and trailer buttons that match what the vehicle has attached or
                // nearby.
                CheckConnectedObjects();
                ActivateCar(inZone, true);
                MainController.instance.GetController<GUIController>().showScreenForCurrentCar();
                Camera.main.GetComponent<RCCCameraOrbit>().target = inZone.transform;

                VehicleEvents.EnterCar.Invoke(inZone);
                sc.HideEnterButton();
                sc.ShowExitButton();
                sc.ShowEmployeeButton(false);
                
				// In free play the vehicle's list id is saved so that LoadPlayerData can seat the
				// player in it again.
				if (DataController.Instance.mode == DataController.GameMode.FREEPLAY && MainController.instance.GetController<PlayerController>().currentCar != null)
				{
					PlayerPrefs.SetInt("playerSittingVehicleId", MainController.instance.GetController<PlayerController>().currentCar.GetIdInVehicleList());
                }

                // The ItemTaker is looked up on the first entry after leaving, because leaving
                // clears itemTakerGO.
                if (!itemTakerGO)
                    itemTakerGO = inZone.GetComponentInChildren<ItemTaker>().gameObject;
                itemTakerGO.SetActive(false);

                inZone.GetComponent<RCCCarControllerV2>().KillOrStartEngine();
				MainController.instance.GetController<AudioManager>().PlayLockingDoorSound();
                inZone.GetComponent<RCCCarCameraConfig>().enabled = true;

                if (owner != null && owner.isAlwaysActive)
                    owner.AddonActivate();

                // The camera uses trailer framing only when a trailer is attached, either directly
                // or through a MultiOwner's trailer owner.
                if ((owner is TrailerOwner && (owner as TrailerOwner).currentItem != null)
                    || (owner is MultiOwner && (owner as MultiOwner).trailerOwner.currentItem != null)) {
                    Camera.main.GetComponent<RCCCarCamera>().isWithTrailer = true;
                }
                else
                {
                    Camera.main.GetComponent<RCCCarCamera>().isWithTrailer = false;
                }

                inZone.SetMarkActive(false);
            }
		}

        /// <summary>
        /// Ten real-time seconds after ExitCar, ends employee mode and removes the AI controller
        /// that ExitCar added; WaitForSecondsRealtime ignores Time.timeScale.
        /// </summary>
        private static IEnumerator cr_Eployee(GameObject currentVehicle)
        {
            yield return new WaitForSecondsRealtime(10);
            MainController.instance.GetController<PlayerController>().isEmployee = false;
            Destroy(currentVehicle.gameObject.GetComponent<RCCAICarController>());
        }

        /// <summary>
        /// Refreshes the activate, throw, pick-up and trailer buttons for the current car's
        /// SomeOwner, and does nothing when there is no car or no owner.
        /// </summary>
        public void CheckConnectedObjects()
        {
            SomeOwner owner = null;
            if (MainController.instance.GetController<PlayerController>().currentCar != null)
            {
                owner = MainController.instance.GetController<PlayerController>().currentCar.GetComponent<SomeOwner>();
            }
            if (owner)
            {
                owner.CheckActivateButton();

                // For a plain item or trailer owner, both the carried-item and the nearby-item
                // button can show; for a MultiOwner, carrying takes precedence over picking up for
                // each part.
                if(owner is ItemOwner && (owner as ItemOwner).currentItem!=null)
                {

                    sc.ShowThrowButton((owner as ItemOwner).currentItem.itemType);
                }

                if (owner is ItemOwner && (owner as ItemOwner).itemsToInteract.Count != 0)
                {
                    sc.ShowPickUpButton(owner.GetFirstItem().itemType);
                }

                if (owner is TrailerOwner && (owner as TrailerOwner).currentItem != null)
                {
                    sc.ShowRemoveTrailerButton((owner as TrailerOwner).currentItem.itemType);
                }

                if (owner is TrailerOwner && (owner as TrailerOwner).itemsToInteract.Count != 0)
                {
                    sc.ShowAddTrailerButton(owner.GetFirstItem().itemType);
                }

                if (owner is MultiOwner)
                {
                    var ow = (MultiOwner)owner;
                    if (ow.trailerOwner.currentItem != null)
                    {
                        sc.ShowRemoveTrailerButton(ow.trailerOwner.currentItem.itemType);
                    }
                    else if (ow.trailerOwner.itemsToInteract.Count > 0)
                    {
                        sc.ShowAddTrailerButton(ow.trailerOwner.GetFirstItem().itemType);
                    }

                    if (ow.itemOwner.currentItem != null)
                    {
                        sc.ShowThrowButton(ow.itemOwner.currentItem.itemType);
                    }
                    else if (ow.itemOwner.itemsToInteract.Count > 0)
                    {
                        sc.ShowPickUpButton(ow.itemOwner.GetFirstItem().itemType);
                    }
                    
                }
            }
        }

        /// <summary>
        /// Gets the player out of the car: finds ground near the vehicle, re-enables the walker
        /// there, restores the walking UI, hands back the vehicle's control and marker, and clears
        /// the saved vehicle id.
        /// </summary>
        [ContextMenu("Leave car")]
		public void LeaveCar()
		{
			if (MainController.instance.GetController<PlayerController>().currentCar != null)
			{
                PlayerController controller = MainController.instance.GetController<PlayerController>();
				Vehicle currentVehicle = controller.currentCar;
				Player player_walking = controller.player_walking;
                _sc.ShowExitButton();
                _sc.HideEnterButton();
                sc.ShowEmployeeButton(false);

                if (currentVehicle != null)
				{
                    RaycastHit rch = new RaycastHit();
                    var tries = 200;
                    // Casts straight down from 50 units above random points around the vehicle,
                    // with the sample radius growing from 8 by one each try (try 10 samples within
                    // 18), until a hit lands on the Terrain, Field or Default layer. A hit on any
                    // other layer is reset to zero so the loop continues, and after 200 tries it
                    // stops with whatever point it has, which may be zero.
                    for (int i = 0; (rch.point == Vector3.zero); i++)
                    {
                        Ray ray = new Ray((UnityEngine.Random.insideUnitSphere * (8 + i)) + currentVehicle.transform.position + new Vector3(0f, 50f, 0f), Vector3.down);
                        Debug.DrawRay(ray.origin,ray.direction*1000f,Color.red,10f);
                        if (Physics.Raycast(ray, out rch, 1000))
                        {
                            if (rch.collider.gameObject.layer != LayerMask.NameToLayer("Terrain") &&
                                rch.collider.gameObject.layer != LayerMask.NameToLayer("Field") &&
                                rch.collider.gameObject.layer != LayerMask.NameToLayer("Default"))
                            {
                                rch.point = Vector3.zero;
                            }
                        }

                        if (i + 1 >= tries)
                        {
                            break;
                        }
                    }

                    lastRayCastPoint = rch.point;

                    // Only x and z come from the hit; the height stays at the vehicle's, so the
                    // walker starts level with the car.
                    player_walking.transform.position = new Vector3(rch.point.x,currentVehicle.transform.position.y,rch.point.z);

                    player_walking.gameObject.SetActive(true);
                    SomeOwner owner = MainController.instance.GetController<PlayerController>().currentCar.GetComponent<SomeOwner>();
                    if (owner != null)
                    {
                        owner.SetActiveZone(false);
                    }
                    sc.HideEverything();

                    VehicleEvents.LeaveCar.Invoke(inZone);
                    MainController.instance.GetController<GUIController>().showScreen<ScreenPlayerControl>();

                    ActivateCar(controller.currentCar, false);
                    // Shows the vehicle's ItemTaker again; clearing the field makes the next entry
                    // look up the new vehicle's one.
                    itemTakerGO.SetActive(true);
                    itemTakerGO = null;
                    currentVehicle.GetComponent<RCCCarControllerV2>().KillOrStartEngine();
                    MainController.instance.GetController<AudioManager>().PlayLockingDoorSound();
                    currentVehicle.GetComponent<RCCCarCameraConfig>().enabled = false;

					// The marker is shown again before currentCar is cleared, and cols is emptied
					// so the vehicle just left is not found until new trigger contacts occur.
					controller.currentCar.SetMarkActive(true);
                    controller.currentCar = null;
                    inZone = null;
                    cols.Clear();
					
					// Removing the key stops LoadPlayerData from seating the player again.
					PlayerPrefs.DeleteKey("playerSittingVehicleId");
				}
			}
		}

        /// <summary>
        /// Same steps as LeaveCar, except the buttons switch to enter, the vehicle gets an
        /// RCCAICarController, employee mode is set for ten seconds, and EmployesController is told
        /// about the vehicle if it has a listener.
        /// </summary>
        [ContextMenu("ExitCar")]
        public void ExitCar()
        {
            if (MainController.instance.GetController<PlayerController>().currentCar != null)
            {
                PlayerController controller = MainController.instance.GetController<PlayerController>();
                Vehicle currentVehicle = controller.currentCar;
                Player player_walking = controller.player_walking;
                _sc.HideExitButton();
                _sc.ShowEnterButton();

                if (currentVehicle != null)
                {
                    RaycastHit rch = new RaycastHit();
                    var tries = 200;
                    for (int i = 0; (rch.point == Vector3.zero); i++)
                    {
                        Ray ray = new Ray((UnityEngine.Random.insideUnitSphere * (8 + i)) + currentVehicle.transform.position + new Vector3(0f, 50f, 0f), Vector3.down);
                        Debug.DrawRay(ray.origin, ray.direction * 1000f, Color.red, 10f);
                        if (Physics.Raycast(ray, out rch, 1000))
                        {
                            if (rch.collider.gameObject.layer != LayerMask.NameToLayer("Terrain") &&
                                rch.collider.gameObject.layer != LayerMask.NameToLayer("Field") &&
                                rch.collider.gameObject.layer != LayerMask.NameToLayer("Default"))
                            {
                                rch.point = Vector3.zero;
                            }
                        }

                        if (i + 1 >= tries)
                        {
                            break;
                        }
                    }

                    lastRayCastPoint = rch.point;

                    player_walking.transform.position = new Vector3(rch.point.x, currentVehicle.transform.position.y, rch.point.z);

                    player_walking.gameObject.SetActive(true);
                    SomeOwner owner = MainController.instance.GetController<PlayerController>().currentCar.GetComponent<SomeOwner>();
                    if (owner != null)
                    {
                        owner.SetActiveZone(false);
                    }
                    sc.HideEverything();

                    VehicleEvents.LeaveCar.Invoke(inZone);
                    MainController.instance.GetController<GUIController>().showScreen<ScreenPlayerControl>();

                    ActivateCar(controller.currentCar, false);
                    itemTakerGO.SetActive(true);
                    itemTakerGO = null;
                    currentVehicle.GetComponent<RCCCarControllerV2>().KillOrStartEngine();
                    currentVehicle.gameObject.AddComponent<RCCAICarController>();
                    MainController.instance.GetController<AudioManager>().PlayLockingDoorSound();
                    currentVehicle.GetComponent<RCCCarCameraConfig>().enabled = false;

					controller.currentCar.SetMarkActive(true);
                    controller.currentCar = null;
                    inZone = null;
                    cols.Clear();

                    // isEmployee blocks EnterCar until cr_Eployee clears it; the coroutine runs on
                    // the walker, which is active again at this point.
                    controller.isEmployee = true;
                    StartCoroutine(cr_Eployee(currentVehicle.gameObject));
                    EmployesController employesController = MainController.instance.GetController<EmployesController>();
                    if (employesController.ExitCarAction != null)
                        employesController.ExitCarAction(currentVehicle.gameObject);
                    
                    PlayerPrefs.DeleteKey("playerSittingVehicleId");
                }
            }
        }

		/// <summary>
		/// Gives or takes driving control on the vehicle, and switches the track animation on the
		/// vehicle held in inZone when it has one.
		/// </summary>
		private void ActivateCar(Vehicle vehicle, bool value)
		{
            vehicle.GetComponent<RCCCarControllerV2>().canControl = value;
            
            if (inZone.GetComponent<TracksVisualizer>())
            {
                inZone.GetComponent<TracksVisualizer>().SetDriveRegime(value);
            }
		}

        public void OnDrawGizmos()
        {
            // Zero means no exit point has been chosen yet, so no sphere is drawn.
            if (lastRayCastPoint != Vector3.zero)
            {
                Gizmos.color = Color.red;
                Gizmos.DrawSphere(lastRayCastPoint, 0.5f);

            }

        }


        /// <summary>
        /// Saves the walker's position and rotation under keys built from PrefsKey, using
        /// VehicleDataController's vector helpers.
        /// </summary>
        public void SavePlayerData()
        {
            VehicleDataController.SetV3(PrefsKey + "position",transform.position);
            VehicleDataController.SetV3(PrefsKey + "eulerAngles", transform.eulerAngles);
        }

        /// <summary>
        /// Restores the saved transform. In free play with a saved vehicle id, it sets inZone to
        /// that vehicle and enters it; otherwise it turns off the third-person camera.
        /// </summary>
        public void LoadPlayerData()
        {
            transform.position = VehicleDataController.GetV3(PrefsKey + "position");
            transform.eulerAngles = VehicleDataController.GetV3(PrefsKey + "eulerAngles");

            if (DataController.Instance.mode == DataController.GameMode.FREEPLAY && PlayerPrefs.HasKey("playerSittingVehicleId"))
            {
                inZone = MainController.instance.GetController<VehicleDataController>().GetVehicleById(PlayerPrefs.GetInt("playerSittingVehicleId"));
                EnterCar();
            }
            else
            {
                MainController.instance.GetController<PlayerController>().ThirdPersonCamera.gameObject.SetActive(false);
            }
        }
    }
}
