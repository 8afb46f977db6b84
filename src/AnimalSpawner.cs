/*
 * Spawns animal prefabs around a spawn point and drives each one through a simple wander loop.
 * Spawn instantiates prefabs and registers an Animal record for each. DoWork ticks each active
 * record's Wait, which alternates idle and walk on timers; currentUpdate decides whether Update,
 * FixedUpdate or a coroutine calls DoWork. Set, PreSpawn and ClearSet show or hide the spawned
 * objects by index through listObj, and ClearSpawn destroys them. Only Spawn and ClearSpawn update
 * countAnimals, and that count bounds DoWork.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class AnimalSpawner : MonoBehaviour, ILimitedObject {

	/// <summary>
	/// Shared by every Animal: a walk target is offset 2 to 20 units on each of x and z, idle lasts
	/// 5 to 10 seconds and walk 10 to 15.
	/// </summary>
	public static Vector2 radiusMinMax = new Vector2(2f, 20f);
	public static Vector2 delayIdleMinMax = new Vector2(5f, 10f);
	public static Vector2 delayWalkMinMax = new Vector2(10f, 15f);
	#region Variable

	#region General
	public bool spawnOnStart = false;

	/// <summary>
	/// -1 means no limit in Spawn; Set replaces it with the current object count.
	/// </summary>
	public int countMax = -1;
	public int countCurrent = 0;
	public Vector2 spawnRadius = new Vector2(15f, 15f);

	public Transform spawnPoint = null;

	private Transform _transform = null;
	/// <summary>
	/// Hides Component.transform and caches the GetComponent lookup.
	/// </summary>
	private Transform transform {
		get {
			if (_transform == null) {
				_transform = GetComponent<Transform>();
			}

			return _transform;
		}
	}

	public List<GameObject> _listObj = null;

	[System.Serializable]
	public struct AnimalData {
		public int count;
		public GameObject prefab;
		public void SetCount(int _count) {
			count = _count;
		}
	}

	public List<AnimalData> listAnimalData = new List<AnimalData>();
	public List<Animal> listAnimals = new List<Animal>();
	public List<GameObject> listObj {
		get {
			// Rebuilt when the cached list is missing or out of step with listAnimals; while
			// listAnimals is empty, a previously assigned list is returned unchanged.
			if (_listObj == null || (_listObj.Count != listAnimals.Count && listAnimals.Count > 0)) {
				_listObj = new List<GameObject>();
				for (int a = 0; a < listAnimals.Count; a++) {
					_listObj.Add(listAnimals[a].transform.gameObject);
				}
			}
			return _listObj;
		}
		set {
			_listObj = value;
		}
	}
	
	#endregion

	#region Update
	public TypeUpdate currentUpdate = TypeUpdate.update;
	public enum TypeUpdate {
		none,
		update,
		fixedupdate,
		coroutine
	}
	public float coroutineDelay = 1f;
	private WaitForSeconds wfsDoWork;
	[System.Serializable]
	public class Animal {
		public Transform transform;
		public NavMeshAgent navMeshAgent;
		public Animator anim;
		public float delay;
		public enum State {
			idle,
			walk
		}
		public State currentState;
		private State oldState;

		/// <summary>
		/// The agent and animator may be null, and anim is checked before each use. oldState starts
		/// opposite currentState so that the first SetState passes its guard.
		/// </summary>
		public Animal(Transform _transform, NavMeshAgent _navMeshAgent, Animator _anim) {
			transform = _transform;
			navMeshAgent = _navMeshAgent;
			anim = _anim;
			delay = 1f; // base delay

			currentState = (Random.Range(0, 2) == 0 ? State.idle : State.walk);
			oldState = (currentState == State.idle ? State.walk : State.idle);
		}

		public void SetState(State _state, float _delay) {
			// Wait always passes the state opposite currentState, which keeps the two fields
			// different; passing the current state would make them equal, and every later call
			// would return here.
			if (currentState == oldState || navMeshAgent == null) {
				return;
			}

			oldState = currentState;
			currentState = _state;

			switch (currentState) {
				case State.idle:
					navMeshAgent.SetDestination(transform.position);
					if (anim) {
						anim.SetBool("isWalk", false);
					}
					delay = GetRandom(delayIdleMinMax);
					break;
				case State.walk:
					Vector3 newDestination = GetRandomDestination(transform.position, radiusMinMax);
					NavMeshHit navMeshHit;
					// If a closest navmesh edge to the current position is found, it replaces the
					// random target.
					if (NavMesh.FindClosestEdge(transform.position, out navMeshHit, 0)) {
						newDestination = navMeshHit.position;
					}
					navMeshAgent.SetDestination(newDestination);
					if (anim) {
						anim.SetBool("isWalk", true);
					}
					delay = GetRandom(delayWalkMinMax);
					break;
				default:
					break;
			}
		}

		public void Wait(float _time) {
			// Example in update mode: an idle delay of 7 counts down by deltaTime, and about 7
			// seconds later the else branch switches to walk, where SetState draws a new 10 to 15
			// second delay. A walk also ends early once the agent is within stopping distance.
			if (delay > 0f) {
				delay -= _time;
				if (currentState == State.walk && navMeshAgent.remainingDistance < navMeshAgent.stoppingDistance) {
					delay = 0f;
				}
			} else {
				delay = 0f;
				switch (currentState) {
					case State.idle:
						SetState(State.walk, 0f);
						break;
					case State.walk:
						SetState(State.idle, 0f);
						break;
					default:
						break;
				}
			}
		}
	}
	private int doWorkI;
	private int countAnimals;

	IEnumerator DoWorkCoroutine() {
		// Created only once, so a later change to coroutineDelay alters the time passed to DoWork
		// but not the actual wait.
		if (wfsDoWork == null) {
			wfsDoWork = new WaitForSeconds(coroutineDelay);
		}

		while (true) {
			yield return wfsDoWork;
			DoWork(coroutineDelay);
		}
	}

	void DoWork(float _time) {
		// Bounded by countAnimals rather than listAnimals.Count, so it only sees animals counted
		// by the last Spawn or ClearSpawn; inactive objects are skipped and their timers pause.
		for (doWorkI = 0; doWorkI < countAnimals; doWorkI++) {
			if (listAnimals[doWorkI].transform.gameObject.activeSelf) {
				listAnimals[doWorkI].Wait(_time);
			}
		}
	}
	#endregion

	#endregion

	#region Functions

	#region Init
	void Start() {
		if (spawnOnStart) {
			Init();
		}

		// Coroutine mode is chosen only here, while Update and FixedUpdate check currentUpdate
		// every frame.
		if (currentUpdate.Equals(TypeUpdate.coroutine)) {
			StartCoroutine(DoWorkCoroutine());
		}
	}

	void Update() {
		if (currentUpdate.Equals(TypeUpdate.update)) {
			DoWork(Time.deltaTime);
		}
	}

	void FixedUpdate() {
		if (currentUpdate.Equals(TypeUpdate.fixedupdate)) {
			DoWork(Time.fixedDeltaTime);
		}
	}

	[ContextMenu("Init")]
	public void Init() {
		// Spawn reads spawnPoint.position, so it must be set here or in the inspector before
		// spawning.
		if (spawnPoint == null) {
			spawnPoint = transform;
		}

		if (spawnOnStart) {
			Spawn();
		}
	}
	#endregion

	#region Set-Spawn

	/// <summary>
	/// Spawns, then hides everything so that Set can later reveal a chosen count.
	/// </summary>
	public void PreSpawn() {
		Spawn(countMax);
		ClearSet();
	}
	public void PreSpawn(int _count) {
		Spawn(_count);
		ClearSet();
	}
	public void Set() {
		Set(countCurrent);
	}
	public void Set(int _count) {
		// Example: with 10 objects, Set(4) activates indices 0 to 3 and deactivates 4 to 9; -1
		// shows up to countMax.
		if (countMax == -1) {
			countMax = listObj.Count;
		}

		if (_count == -1) {
			_count = countMax;
		}
		
		for (int a = 0; a < listObj.Count; a++) {
			listObj[a].SetActive(a < _count);
		}
	}
	public void ClearSet() {
		for (int a = 0; a < listObj.Count; a++) {
			listObj[a].SetActive(false);
		}
	}

	[ContextMenu("Spawn")]
	public void Spawn() {
		Spawn(countMax);
	}
	public void Spawn(int _count) {
		AnimalData animalData;
		GameObject animalObj;
		// The 0.1 minimum keeps each spawned animal off the spawn point on both axes.
		Vector2 radiusX = new Vector2(0.1f, spawnRadius.x);
		Vector2 radiusZ = new Vector2(0.1f, spawnRadius.y);

		// Counting starts from the animals already spawned, so repeated calls only top up to
		// _count.
		int count = listAnimals.Count;
		if (_count == -1) {
			_count = int.MaxValue;
		}

		// Entries fill in list order: with none spawned, data of 3 A and 4 B and a _count of 5
		// gives 3 A and 2 B.
		for (int a = 0; a < listAnimalData.Count; a++) {
			animalData = listAnimalData[a];

			if (animalData.count > 0 && animalData.prefab != null) {
                for (int b = 0; b < animalData.count; b++) {
					if (count < _count) {
						count++;

                        animalObj = Instantiate(animalData.prefab, spawnPoint.position, Quaternion.identity);
						
						animalObj.transform.eulerAngles = GetRandomRotation(animalObj.transform.eulerAngles);
						animalObj.transform.position = GetRandomDestination(animalObj.transform.position, radiusX, radiusZ);
						// Parented after placement, so the world position is kept.
						animalObj.transform.parent = spawnPoint;

						listAnimals.Add (new Animal (animalObj.transform, animalObj.GetComponent<NavMeshAgent> (), animalObj.GetComponent<Animator> ()));
					}
				}
			}
		}

		// Reached only when more animals already existed than requested: with 8 existing, Spawn(5)
		// destroys indices 7, 6 and 5, working from the end.
		if (count > _count) {
			GameObject obj;
			for (int a = listAnimals.Count - 1; a >= _count; a--) {
				obj = listAnimals[a].transform.gameObject;
				listAnimals.RemoveAt(a);
				Destroy(obj);
			}
		}
		countAnimals = listAnimals.Count;
	}

	public static Vector3 GetRandomDestination(Vector3 _start, Vector2 _radius) {
		return GetRandomDestination(_start, _radius, _radius);
	}
	public static Vector3 GetRandomDestination(Vector3 _start, Vector2 _radiusX, Vector2 _radiusZ) {
		// Mathf.Sign returns 1 for zero, so each axis gets a sign of exactly plus or minus 1 times
		// a magnitude within the range, and y is kept. With a radius of (2, 20), x lands 2 to 20
		// units to either side.
		return new Vector3(_start.x + Mathf.Sign(Random.Range(-1f, 1f)) * GetRandom(_radiusX), _start.y, _start.z + Mathf.Sign(Random.Range(-1f, 1f)) * GetRandom(_radiusZ));
	}
	public static float GetRandom(Vector2 _value) {
		return Random.Range(_value.x, _value.y);
	}
	public static Vector3 GetRandomRotation(Vector3 _eulerAngles) {
		_eulerAngles.y = Random.Range(0f, 360f);
		return _eulerAngles;
	}

	public void ClearSpawn() {
		if (listObj.Count > 0) {
			for (int a = 0; a < listObj.Count; a++) {
				// In play mode, Destroy is deferred to the end of the frame; outside play mode,
				// DestroyImmediate is needed.
				if (Application.isPlaying) {
					Destroy(listObj[a]);
				} else {
					DestroyImmediate(listObj[a]);
				}
			}
		}

		listAnimals.Clear();
		listObj = new List<GameObject>();
		countAnimals = 0;
	}
	#endregion

	#endregion
}
