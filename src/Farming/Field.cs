/*
 * Builds a grid of FieldCell objects over the terrain and moves the whole field through farming
 * stages as tools pass over its cells. Cell touches arrive through the static
 * FieldEvents.CellWasTuched event. ChangeNextStage turns the tool into a target stage and checks
 * it. CheckIsAllowedToChange picks the texture tile to paint. CheckEndStage completes a cell once
 * enough of it is painted. When the averaged progress of a Default field reaches 1 in free play, a
 * stage timer starts. UpdateAcions advances that timer until EndStage makes nextStage current.
 * State is stored in PlayerPrefs under prefsName, keyed by list index, so generation must finish
 * before Load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using VALRABEX.Plugins.DailyReward;
using UnityEngine.Analytics;

namespace Farming
{
	/// <summary>
	/// The three static events (StageComplite, StageAtCellComplite, OnCellChange) are shared by
	/// every Field instance, so a subscriber hears all fields and must tell them apart by the Field
	/// argument.
	/// </summary>
	public class Field : MonoBehaviour
	{
		/// <summary>
		/// Raised only in EndStage, with the stage that has just become current; when the finished
		/// stage ends a cycle, currentStage goes back to None and this event is not raised.
		/// </summary>
		public Action<Stage.stageType> fieldWork;							//событие прихода нового состояния поля. срабатывает при получении полем нового состояния. (не срабатывает если поле ждет проростания семян или травы)
		public FieldCell fieldCellPrefub;									//префаб ячейки поля
		/// <summary>
		/// Filled by GenerateField in loop order; Save and Load key every cell by its index in this
		/// list, so changing FieldWidth, FieldHeight or the terrain under the field shifts which
		/// saved data a cell receives.
		/// </summary>
		public List<FieldCell> fieldCell;									//лист со всемы ячейками поля
		/// <summary>
		/// x and y become each cell's ChangeMeshUV FIELD_WIDTH and FIELD_HEIGHT, the sub-grid
		/// painted per cell; with 5 by 5 a cell has 25 squares, and CellWasChanged clamps hit
		/// positions to indices 0 to 4.
		/// </summary>
		public Vector2 defaultFieldSize = new Vector2(5, 5);				//размер поля по умолчанию в кол. ячеек
		/// <summary>
		/// Multiplied into step once in Start; CellWasChanged divides hit positions by it to turn
		/// distances into sub-grid indices.
		/// </summary>
		public float cellSizeCoef = 1f;									//коэффициент размера ячеек
		/// <summary>
		/// Checked once a second by cr_check_distance_to_player against both the walking player and
		/// the current car.
		/// </summary>
		public float rangeToStartGenerating = 10f;						//на каком растоянии создавать поля
		public bool playerStartGeneration = true;							//создавать поле только при приближении игрока или транспорта
		public GameObject Navigator;

		/// <summary>
		/// CheckEndStage completes a cell when the progress it is given reaches this value; at 0.8
		/// a cell completes once 80% of its sub-squares are painted, and forced passes of 1 always
		/// complete it.
		/// </summary>
		[Range(0, 1)]
		public float autoFillProcentForCell;								//процент заполнения для получения следующей стадии состояния ячейки

		[Header("For generating field")]
		public int FieldWidth;

		/// <summary>
		/// Count of cells in GenerateField's inner loop, placed step apart along world z.
		/// </summary>
		public int FieldHeight;
		/// <summary>
		/// Spacing between generated cells; Start multiplies it by cellSizeCoef, so the inspector
		/// value is the spacing at a coefficient of 1.
		/// </summary>
		public float step;													//шаг генерации
		/// <summary>
		/// Layer mask for the downward raycast that places each cell on the ground when sameHeight
		/// is false.
		/// </summary>
		public LayerMask GroundTerrain;										//слой мешей ландшафта
		/// <summary>
		/// When true, no raycast is made and every cell is put 0.05 above the field's own height.
		/// </summary>
		public bool sameHeight; 											//игнорировать уровень 

		[Header("Stats")]
		[SerializeField]
		private bool isNeedAtTutorial;										//участвует ли поле в туториале

		/// <summary>
		/// Fraction from 0 to 1; set from getSummaryProgress after each paint, zeroed by
		/// ResetProgress, saved under _summaryProgress.
		/// </summary>
		public float summaryProgress;										//прогресс выполнения работ поля
		public Stage.stageType currentStage = Stage.stageType.None;			//текущя стадия состояния поля
		/// <summary>
		/// None means the field has no target yet; on a Default field the first accepted tool pass
		/// sets it, and later passes on other cells are accepted for the cell only if they aim at
		/// the same stage.
		/// </summary>
		public Stage.stageType nextStage = Stage.stageType.None;			//следующая стадия состояния поля
		public FieldType fieldType = FieldType.Default;						//тип поля

		[Header("SaveLoad")]
		public string prefsName;											//имя для сохранений поля

		[Header("Buy field")]
		public bool isPurchased;											//было ли поля куплено

		/// <summary>
		/// Replaced by a new trigger BoxCollider in cr_Start_Generation_Process; OnTriggerEnter
		/// reacts to anything entering it.
		/// </summary>
		public BoxCollider buyCollier;										//коллайдер области для возможных действий на поле
		[HideInInspector]
		public FieldGroup fieldGroup;										//группа полей, в которой это поле

		[Header("Aging")]
		[SerializeField]
		private int usageCount;												//количество использований поля до окончания состояния плодородия (по тайделу возвращаться к 0 стадии)

		[Header("Stage Time")]
		[SerializeField]
		private bool isNeedUseStageTimer = true;							//надо ли ставить таймер на ожидания следующих стадий заполения поля (семена растут, трава растет)

		[SerializeField]
		private float stageTimer;											//счетчик таймера стадии

		[SerializeField]
		private float timeToEndStage;										//количество секунд после которого должна срабатывать следующая стадия

		[SerializeField]
		private bool isStageTimerStarted;									//запущен ли таймер.

		/// <summary>
		/// Raised only in tutorial mode from CheckEndStage, with presetCurrentStageType as the
		/// stage.
		/// </summary>
		public static Action<Stage.stageType, Field> StageComplite;			//событие завершения стадии, срабатывает тогда, когда достаточно заполенно поле для перехода в следующую стадию

		/// <summary>
		/// Raised from CheckEndStage before cell.ResetProgress is called on the completed cell.
		/// </summary>
		public static Action<Stage.stageType, Stage.stageType, Field, FieldCell> StageAtCellComplite;	//событие прихода новой стадии. срабатывает при установки новой стадии в ячейке

		/// <summary>
		/// Raised after every successful paint of a sub-square, before progress is recomputed.
		/// </summary>
		public static Action<Stage.stageType, Stage.stageType, Field, FieldCell> OnCellChange;	//событие заполения ячейки/получения новой стадии в ячейке 

		/// <summary>
		/// Raised at the end of Start, which is before generation: cells are created later by Init,
		/// after the Invoke delay or the distance wait.
		/// </summary>
		public Action OnEndStartMethod;										//событие окончания старта

		/// <summary>
		/// Raised after GenerateField and Load have run, but before the buy collider, presets and
		/// AutoFill.
		/// </summary>
		public Action OnLoadEnd;											//событие окончания Load

		/// <summary>
		/// Raised by Buy after isPurchased is set.
		/// </summary>
		public Action OnBuyField;											//событие покупки поля

		/// <summary>
		/// Raised after every successful paint unless isTestSave is set.
		/// </summary>
		public Action<Field, FieldRayCaster.FieldRayCasterType> FillAction;	//событие заполнения поля

		public Action NoContainAction;										//Действие если нет в библиотеке такой стадии 

		[Header("Hire Employee")]
		[SerializeField]
		private Stage.stageType _stageField = Stage.stageType.None;			//для дебага \ стадия поля и след. стадия

		[SerializeField]
		private Stage.stageType _nextStageField = Stage.stageType.None;		//для дебага \ стадия поля и след. стадия

		/// <summary>
		/// Raised after each paint with the averaged progress, and from EndStage.
		/// </summary>
		public Action<float> OnFieldSummaryProgressChanged;					//событие изменения общей завершенности работ


		/// <summary>
		/// Set to the last tool that painted a cell; cr_Filed replays passes with it, so FullField
		/// needs at least one real pass first.
		/// </summary>
		public FieldRayCaster fieldRayCasterTest;							//используется в качестве dependency Injection

		public Plant plantTest;												//используется в качестве dependency Injection

		/// <summary>
		/// While true, Save, SavePurchase, SaveFieldStageTime and FillAction do nothing.
		/// </summary>
		private bool isTestSave = false;

		/// <summary>
		/// Out value of FieldsController.isLibraryContainsStages; CheckEndStage copies it onto a
		/// completed grass cell.
		/// </summary>
		private FieldObject tempFieldObject;

		private Vector3 newPlantPosition = new Vector3();

		/// <summary>
		/// Set when ResetProgress sends a grow notification, and cancelled by ID in EndStage.
		/// </summary>
		private GM_Notifications plantGrowNotification;

		/// <summary>
		/// Raised through ChangeStage.
		/// </summary>
		public Action OnFieldFullFill;										//событие окончания заполнения стадии поля

		/// <summary>
		/// Makes LoadFieldStageTime read PlayerPrefs only once per instance, though both Start and
		/// Load call it.
		/// </summary>
		private bool isStageTimerLoad = false;

		/// <summary>
		/// Stage set by PresetCurrentFieldStage; SetPresets writes it into every cell and into the
		/// field, and tutorial progress is measured against it.
		/// </summary>
		private Stage.stageType presetCurrentStageType = Stage.stageType.None; //Try no unuse

		private bool isSetPreCurStage = false;								//Try no unuse

		private Plant presetPlant;											//Try no unuse

		private bool isSetPrePlant = false;									//Try no unuse

		private FieldObject presetObject;									//Try no unuse

		private bool isSetPreObject = false;								//Try no unuse

		/// <summary>
		/// Tutorial target for StageComplite and the base of ShowPercentsMessage's ratio.
		/// </summary>
		private float presetAutoFillProcent;								//Try no unuse

		private bool isSetPreAutoFillProcent = false;						//Try no unuse

		/// <summary>
		/// Next progress milestone for the tutorial message; starts at 10% and rises by 0.1 after
		/// each message.
		/// </summary>
		private float nextTipProcentShow = 0.1f;							//Try no unuse

		[SerializeField]
		private bool isNeedShowMessageAtTutorial = true;					//Try no unuse

		/// <summary>
		/// Receives the remaining seconds, timeToEndStage minus stageTimer, on each UpdateAcions
		/// call while the timer runs.
		/// </summary>
		public Action<float> OnChangeStageTimer;							//Action на время таймера до стадии. возвращается время для обработки извне

		public Vector2 texturePos = new Vector2();

		private static Action gm;

		/// <summary>
		/// Start only schedules generation, so field data is loaded in two phases: timer and
		/// purchase state now, cell and stage data after the cells exist.
		/// </summary>
		public void Start()
		{
			step *= cellSizeCoef;			//увеличения размера. Высчитывается один раз при инициализации. для лучшего результата готовьте префаб с размерами поля 1 на 1 и коэффициентом уже внутри 
			if (playerStartGeneration)
			{
				StartCoroutine(cr_check_distance_to_player());		//запуск корутины для проверки нахождения игрока или транспорта рядом с полем.
			}
			else
			{
				Invoke("Init", 0.5f);												//время нужно для инициализации других объектов внутри клиерии
			}
			// Loading the timer here lets it run before any cell exists; EndStageTimer covers this
			// by calling Load when the cell list is empty.
			LoadFieldStageTime();													//запаковка данных об времени таймера поля
			LoadPurchase();															//запаковка данных покупки поля
			if (OnEndStartMethod != null)
			{
				OnEndStartMethod();									//при окончании метода старт
			}
		}
		/// <summary>
		/// Shows a wait message, then resets the field's rotation before generation starts.
		/// GenerateField offsets cells along world axes from transform.position and parents them to
		/// this transform. With identity rotation the grid lines up with local axes, and restoring
		/// the rotation afterwards turns the whole grid with the field.
		/// </summary>
		public void Init()
		{
			GUIController controllerGUI = MainController.instance.GetController<GUIController>(); //получение контроллера
			ScreenMessages screenMSG = null;
			if (controllerGUI != null)
			{
				screenMSG = MainController.instance.GetController<GUIController>().FindScreen<ScreenMessages>() as ScreenMessages;
				if (screenMSG != null)
				{
					screenMSG.Show_MSG("Generating field please wait!");
				}
			}
			Quaternion startRotation = transform.localRotation;
			transform.localRotation = Quaternion.identity;

			StartCoroutine(cr_Start_Generation_Process(screenMSG, startRotation));
		}

		/// <summary>
		/// Walks up the hierarchy starting from the parent of child, so child itself is never
		/// checked, and returns the first ancestor that has a T; reaching the root gives null.
		/// </summary>
		private T GetComponentInParentInVehicle<T>(Transform child) where T : Vehicle
		{
			Transform parent = child.transform.parent;
			if (parent != null)
			{
				if (parent.GetComponent<T>())
				{
					return parent.GetComponent<T>();
				}
				return GetComponentInParentInVehicle<T>(parent);
			}
			return null;
		}

		/// <summary>
		/// Same upward walk as GetComponentInParentInVehicle, but for Player components.
		/// </summary>
		private T GetComponentInParentInPlayer<T>(Transform child) where T : Player
		{
			Transform parent = child.transform.parent;
			if (parent != null)
			{
				if (parent.GetComponent<T>())
				{
					return parent.GetComponent<T>();
				}
				return GetComponentInParentInPlayer<T>(parent);
			}
			return null;
		}

		/// <summary>
		/// Only in free play. A vehicle counts only when the entering collider is the second
		/// Collider found under the vehicle; a player counts when the collider itself has a Player.
		/// An unbought field opens the buy screen. A bought field with a running timer and at least
		/// one booster opens a dialog that can skip the wait.
		/// </summary>
		private void OnTriggerEnter(Collider other)
		{
			Vehicle vehicle = GetComponentInParentInVehicle<Vehicle>(other.transform);
			Player player = other.GetComponent<Player>();
			Collider[] vehicleCollider = null;
			if (vehicle != null)
			{
				vehicleCollider = vehicle.transform.GetComponentsInChildren<Collider>();
			}
			if (DataController.Instance.mode == DataController.GameMode.FREEPLAY)
			{
				if ((vehicle != null && other.Equals(vehicleCollider[1])) || player != null)
				{
					if (!isPurchased)
					{
						ScreenBuyField screenBuyField = MainController.instance.GetController<GUIController>().FindScreen<ScreenBuyField>() as ScreenBuyField;
						screenBuyField.fieldToBuy = this;
						screenBuyField.FillData();
						MainController.instance.GetController<GUIController>().showScreen<ScreenBuyField>();
					}
					else if (isStageTimerStarted && MainController.instance.GetController<GoldController>().boosters > 0)
					{
						ScreenNewDialog screendialog = MainController.instance.GetController<GUIController>().FindScreen<ScreenNewDialog>() as ScreenNewDialog;
						// Accepting spends one booster and ends the stage timer at once through
						// OnCompleteSkipStage; declining does nothing.
						screendialog.SetDialog(string.Empty, "Hey, why wait when you can use a booster?", () =>
						{
							MainController.instance.GetController<GoldController>().boosters--;
							OnCompleteSkipStage();
						}, () =>
						{
							OnIncompleteSkipStage();
						}, "Do it!", "No, thanks", InfoManType.Tutorial);
						MainController.instance.GetController<GUIController>().showScreen<ScreenNewDialog>();
					}
				}
			}
		}

		/// <summary>
		/// Ends the timer as if it had run out, which saves the zeroed timer and moves the field on
		/// through EndStage.
		/// </summary>
		private void OnCompleteSkipStage()
		{
			EndStageTimer();
		}

		private void OnIncompleteSkipStage()
		{
		}

		/// <summary>
		/// Runs the generation steps in an order that matters. Load needs the cells GenerateField
		/// creates. The rotation is restored only after cells are parented. Tutorial presets are
		/// applied after Load, which returns early outside free play. AutoFill then paints each
		/// cell from its loaded or preset stage before the per-second cell loop starts.
		/// </summary>
		private IEnumerator cr_Start_Generation_Process(ScreenMessages screenMSG, Quaternion startRotation)
		{
			yield return new WaitForSeconds(0.2f);
			GenerateField();
			Load();
			if (OnLoadEnd != null)
			{
				OnLoadEnd();
			}
			if (screenMSG != null)
			{
				screenMSG.Hide();
			}
			transform.localRotation = startRotation;
			buyCollier = gameObject.AddComponent<BoxCollider>();
			buyCollier.isTrigger = true;
			// Sized from the grid plus a margin of 2, and 5 high; with FieldHeight 4, FieldWidth 3
			// and step 5 it is 22 by 5 by 17.
			buyCollier.size = new Vector3(FieldHeight * step + 2, 5, FieldWidth * step + 2);
			buyCollier.center = GetFieldCenter();
			if (MainController.instance.GetController<DataController>().mode == DataController.GameMode.TUTORIAL)
			{
				SetPresets(); //способ обучения
			}
			AutoFill();
			StartCoroutine(cr_DoFieldActions());
			// Set by TryGrowPlants and cleared by EndStage, so plants grown during watering are
			// created again after a reload.
			if (PlayerPrefs.GetInt(prefsName + "isNeedGrowPlants") == 1)
			{
				TryGrowPlants();
			}
		}

		/// <summary>
		/// Local centre of the trigger collider; z is negative. With FieldHeight 4, FieldWidth 3
		/// and step 5 this gives (10, 2.5, -7.5).
		/// </summary>
		public Vector3 GetFieldCenter()
		{
			return new Vector3(FieldHeight * step / 2, 2.5f, -(FieldWidth * step / 2));
		}

		/// <summary>
		/// Polls once a second and uses 999999 as the distance when the player or car is absent. An
		/// absent one therefore never ends the loop. The loop stops once either distance is within
		/// rangeToStartGenerating, then Init runs once.
		/// </summary>
		private IEnumerator cr_check_distance_to_player()
		{
			float distance_to_player = 999999;
			float distance_to_actve_car = 999999;
			Player pl = null;
			Vehicle car = null;
			while (distance_to_player > rangeToStartGenerating && distance_to_actve_car > rangeToStartGenerating)
			{
				yield return new WaitForSeconds(1);
				pl = MainController.instance.GetController<PlayerController>().player_walking;
				car = MainController.instance.GetController<PlayerController>().currentCar;
				if (pl != null)
				{
					distance_to_player = Vector3.Distance(transform.position, pl.transform.position);
				}
				else
				{
					distance_to_player = 999999;
				}
				if (car != null)
				{
					distance_to_actve_car = Vector3.Distance(transform.position, car.transform.position);
				}
				else
				{
					distance_to_actve_car = 999999;
				}
			}
			Init();
		}

		/// <summary>
		/// The touch events are static, so each enabled field receives every touched cell and
		/// relies on fieldCell.Contains to ignore foreign cells.
		/// </summary>
		void OnEnable()
		{
			FieldEvents.CellWasTuched += CellWasChanged;
			FieldEvents.CellWasUnTuched += CellWasLeft;
		}

		public void OnDisable()
		{
			FieldEvents.CellWasTuched -= CellWasChanged;
			FieldEvents.CellWasUnTuched -= CellWasLeft;
		}

		/// <summary>
		/// Only sets the flag and raises OnBuyField; the flag reaches PlayerPrefs at the next Save
		/// or LoadPurchase.
		/// </summary>
		public void Buy()
		{
			isPurchased = true;
			if (OnBuyField != null)
			{
				OnBuyField();
			}
		}

		/// <summary>
		/// Handles one tool pass over one sub-square of a cell. ChangeNextStage must accept the
		/// pass and the cell must have a target stage. Then CheckIsAllowedToChange picks the
		/// texture tile and ChangeFace paints the square. Only after a successful paint are events
		/// raised, progress recomputed, orchard plants and grass objects counted or removed, and
		/// the cell checked for completion.
		/// </summary>
		public void CellWasChanged(FieldCell cell, Vector3 position, FieldRayCaster fieldRayCaster, Plant plant)
		{
			if (isPurchased)
			{
				if (fieldCell.Contains(cell))
				{
					FieldRayCaster.FieldRayCasterType type = fieldRayCaster.currentRayCaster;
					FieldRayCaster.HarvesterType harvesterType = fieldRayCaster.currentHarvesterType;
					ChangeMeshUV meshUV = cell.GetComponent<ChangeMeshUV>();
					if (!ChangeNextStage(cell, fieldRayCaster, plant, type, harvesterType))
					{
						return;
					}
					if (meshUV != null && !cell.nextStage.Equals(Stage.stageType.None))
					{
						_stageField = cell.currentStage;

						int TextureXPos;
						int TextureYPos;
						bool isAllowedToChange = CheckIsAllowedToChange(cell, type, harvesterType, out TextureXPos, out TextureYPos);

						// Clamps the hit position to the last sub-grid index. With
						// defaultFieldSize 5 by 5 and cellSizeCoef 2, a z of 9.6 gives 4.8, which
						// is above 4, so z becomes 8 and the index becomes 4. ChangeFace takes the
						// z index first and the x index second.
						if (position.z/cellSizeCoef > defaultFieldSize.x - 1)
						{
							position.z = (defaultFieldSize.x - 1)*cellSizeCoef;
						}
						if (position.x/cellSizeCoef > defaultFieldSize.y - 1)
						{
							position.x = (defaultFieldSize.y - 1)*cellSizeCoef;
						}
						if (isAllowedToChange && meshUV.ChangeFace(TextureXPos, TextureYPos,
							(int) Math.Abs(position.z/cellSizeCoef), (int) Math.Abs(position.x/cellSizeCoef)))
						{
							if (OnCellChange != null)
							{
								OnCellChange(cell.currentStage, cell.nextStage, this, cell);
							}
							// getSummaryProgress returns the average over cells, and that average
							// replaces the field value here.
							summaryProgress = getSummaryProgress();
							if (OnFieldSummaryProgressChanged != null)
							{
								OnFieldSummaryProgressChanged(summaryProgress);
							}
							bool isPlantIsFull = false;
							// Orchard and vineyard planting counts plants per cell; the cell is
							// full when the count reaches the plant's maxPlantAtCell, and
							// completion is then forced.
							if (cell.nextStage == Stage.stageType.plantFruit ||
								cell.nextStage == Stage.stageType.plantRedGrapes ||
								cell.nextStage == Stage.stageType.plantGreenGrapes)
							{
								meshUV.plantCount++;
								if (meshUV.plantCount >= cell.cellPlant.maxPlantAtCell)
								{
									isPlantIsFull = true;
								}
							}
							bool isPlantIsEnd = false;
							bool isFieldPbjectsIsEnd = false;
							// For these harvest-type stages the plant or grass object at the
							// touched sub-square is destroyed. Here x is clamped against
							// defaultFieldSize.x and indexes the first dimension of plants and
							// fieldObjects. This differs from the ChangeFace call, which takes z
							// first.
							if (cell.nextStage == Stage.stageType.harvestingSunflower ||
								cell.nextStage == Stage.stageType.harvestingWheat ||
								cell.nextStage == Stage.stageType.harvestingCorn ||
								cell.nextStage == Stage.stageType.removeHaulm ||
								cell.nextStage == Stage.stageType.harvestingFruit ||
								cell.nextStage == Stage.stageType.harvestingRedGrapes ||
								cell.nextStage == Stage.stageType.harvestingGreenGrapes ||
								cell.nextStage == Stage.stageType.harvestingGrass ||
								cell.nextStage == Stage.stageType.makeBales ||
								cell.nextStage == Stage.stageType.harvestingBales)
							{
								Vector3 calculatePositoion = position;
								calculatePositoion /= cellSizeCoef;
								if (calculatePositoion.x > defaultFieldSize.x - 1)
								{
									calculatePositoion.x = (defaultFieldSize.x - 1);
								}
								if (calculatePositoion.z > defaultFieldSize.y - 1)
								{
									calculatePositoion.z = (defaultFieldSize.y - 1);
								}
								if (meshUV.plants[(int) calculatePositoion.x, (int) calculatePositoion.z] != null)
								{
									Destroy(meshUV.plants[(int) calculatePositoion.x, (int) calculatePositoion.z].gameObject);
									Destroy(meshUV.plants[(int) calculatePositoion.x, (int) calculatePositoion.z]);
									// Only fruit and grape harvests count plants down; when none
									// are left on the cell, completion is forced below with the
									// default field texture.
									if (cell.nextStage == Stage.stageType.harvestingFruit ||
										cell.nextStage == Stage.stageType.harvestingRedGrapes ||
										cell.nextStage == Stage.stageType.harvestingGreenGrapes)
									{
										meshUV.plantCount--;
										if (meshUV.plantCount <= 0)
										{
											isPlantIsEnd = true;
										}
									}
								}
								if (meshUV.fieldObjects[(int)calculatePositoion.x, (int)calculatePositoion.z] != null)
								{
									Destroy(meshUV.fieldObjects[(int) calculatePositoion.x, (int) calculatePositoion.z].gameObject);
									Destroy(meshUV.fieldObjects[(int) calculatePositoion.x, (int) calculatePositoion.z]);
									// When the last grass object on the cell is removed, the cell
									// is completed with a progress of 1 regardless of how much was
									// painted.
									meshUV.fieldObjectCount--;
									if (meshUV.fieldObjectCount <= 0)
									{
										isFieldPbjectsIsEnd = true;
									}
								}
							}
							if (cell.nextStage == Stage.stageType.plantFruit ||
								cell.nextStage == Stage.stageType.plantRedGrapes ||
								cell.nextStage == Stage.stageType.plantGreenGrapes)
							{
								// A full orchard cell completes with a forced progress of 1 and
								// returns early, after the same bookkeeping as the normal path.
								if (isPlantIsFull)
								{
									CheckEndStage(cell, 1, TextureXPos, TextureYPos);
									_nextStageField = cell.nextStage;			//для дебага
									fieldRayCasterTest = fieldRayCaster;
									plantTest = plant;
									if (FillAction != null && !isTestSave)
									{
										FillAction(this, type);
									}
									CheckToResetProgress();
									return;
								}
							}
							if (cell.nextStage == Stage.stageType.harvestingFruit ||
								cell.nextStage == Stage.stageType.harvestingRedGrapes ||
								cell.nextStage == Stage.stageType.harvestingGreenGrapes)
							{
								if (isPlantIsEnd)
								{
									// An emptied orchard cell is reset to the field type's default
									// texture tile rather than the harvest tile.
									var defaultTexPos = MainController.instance.GetController<FieldsController>().GetDefaultFieldTexturePosByType(fieldType);
									CheckEndStage(cell, 1, (int) defaultTexPos.x, (int) defaultTexPos.y);
									_nextStageField = cell.nextStage;			//для дебага
									fieldRayCasterTest = fieldRayCaster;
									plantTest = plant;
									if (FillAction != null && !isTestSave)
									{
										FillAction(this, type);
									}
									CheckToResetProgress();
									return;
								}
							}
							if (isFieldPbjectsIsEnd)
							{
								CheckEndStage(cell, 1, TextureXPos, TextureYPos);
							}
							else
							{
								// In the normal case the cell's own painted fraction decides
								// completion against autoFillProcentForCell.
								CheckEndStage(cell, cell.getSummaryProgress(), TextureXPos, TextureYPos);
							}
							_nextStageField = cell.nextStage;			//для дебага
							fieldRayCasterTest = fieldRayCaster;
							plantTest = plant;
							if (FillAction != null && !isTestSave)
							{
								FillAction(this, type);
							}
							CheckToResetProgress();
						}
					}
				}
			}
		}

		/// <summary>
		/// Starts the stage timer or ends the stage only in free play, only for Default fields and
		/// only once the averaged progress reaches 1; Silos and Grass fields never advance through
		/// this path.
		/// </summary>
		private void CheckToResetProgress()
		{
			if (DataController.Instance.mode == DataController.GameMode.FREEPLAY &&
				summaryProgress >= 1 && fieldType == FieldType.Default)
			{
				ResetProgress();
			}
		}
		/// <summary>
		/// Unsubscribes from live touches first, so real passes cannot interleave with the replay
		/// in cr_Filed.
		/// </summary>
		[ContextMenu("FILLL A TEST")]
		public void FullField()
		{
			FieldEvents.CellWasTuched -= CellWasChanged;
			StartCoroutine(cr_Filed());
		}
		/// <summary>
		/// After 10 seconds, replays a pass over a fixed 5 by 5 square in every cell with the last
		/// recorded tool. A seeder pass is replayed only if its seeder storage holds seeds for the
		/// plant; a tool without Seeds passes a null plant. Saves and FillAction are suppressed
		/// during the replay, then one Save is made and the live subscription restored.
		/// </summary>
		private IEnumerator cr_Filed()
		{
			yield return new WaitForSeconds(10);
			isTestSave = true;
			Vehicle car = fieldRayCasterTest.GetComponentInParent<Vehicle>(); //the worker's car: its storage takes what the fill works, as with the player in it
			ItemStorageWithFieldInteraction[] carStorages = car.GetComponentsInChildren<ItemStorageWithFieldInteraction>();
			foreach (var storage in carStorages) storage.OnEnterHarvester(car);
			foreach (var cell in fieldCell)
			{
				// The 5 by 5 loop bounds are fixed here and do not follow defaultFieldSize;
				// CellWasChanged clamps larger indices anyway.
				for (int i = 0; i < 5; i++)
				{
					for (int j = 0; j < 5; j++)
					{
						if (fieldRayCasterTest.GetComponent<Seeds>())
						{
							if (fieldRayCasterTest.currentRayCaster == FieldRayCaster.FieldRayCasterType.Seeder)
							{
								var seeder = fieldRayCasterTest.transform.root.GetComponentInChildren<Seeder>();
								if (seeder)
								{
									var itemStorage = seeder.itemStorage;
									if (itemStorage)
									{
										if (fieldRayCasterTest.GetComponent<Seeds>().plant != null)
										{
											if (itemStorage.Contains(delegate(ProductAtStorage x)
											{
												return x.productType ==
													seeder.GetProductSeedsTypeByPlantType(
														fieldRayCasterTest.GetComponent<Seeds>().plant.type);
											}))
											{
												CellWasChanged(cell, new Vector3(i, 0, j), fieldRayCasterTest,
													fieldRayCasterTest.GetComponent<Seeds>().plant);
											}
										}
									}
								}
							}
						}
						else
						{
							CellWasChanged(cell, new Vector3(i, 0, j), fieldRayCasterTest, null);
						}

					}
				}
			}
			foreach (var storage in carStorages) storage.OnExitHarvester(car);
			isTestSave = false;
			Save();
			FieldEvents.CellWasTuched += CellWasChanged;
		}
		/// <summary>
		/// Moves every cell whose stage equals _stageField to _nextStageField and zeroes its
		/// progress, running AutoFill for each moved cell. It then re-subscribes to touches,
		/// applies presets and saves.
		/// </summary>
		private void FillFieild()
		{
			foreach (var cell in fieldCell)
			{
				if (cell.currentStage == _stageField)//дебаг
				{
					cell.currentStage = _nextStageField; //////дебаг
					cell.summaryProgress = 0;
					AutoFill();
				}
			}
			FieldEvents.CellWasTuched += CellWasChanged;
			SetPresets();
			Save();
		}

		/// <summary>
		/// ChangeNextStage.сопоставление заененного инструмента поля к новой стадии
		/// </summary>
		/// <param name="cell"></param>
		/// <param name="fieldRayCaster"></param>
		/// <param name="plant"></param>
		/// <param name="type"></param>
		protected bool ChangeNextStage(FieldCell cell, FieldRayCaster fieldRayCaster, Plant plant, FieldRayCaster.FieldRayCasterType type, FieldRayCaster.HarvesterType harvesterType) 
		{
			bool isWrongEquip = false;//для метода ShowMSG
			bool isUnderCultivation = false;//для метода ShowMSG, покрыто
			// The seeder branch below assigns the new plant before the stage is checked; every
			// rejection path puts this value back.
			Plant oldCellPlant = cell.cellPlant;//a rejected pass leaves the cell's plant as it was

			Stage.stageType newNextStage = Stage.stageType.None; //начала

			#region Выбор новой стадии
			switch (fieldType)
			{
				#region fieldType = FieldType.Default
				case FieldType.Default:
				case FieldType.Silos:
				{ 
					switch (type)
					{
				#region FieldRayCaster.FieldRayCasterType.Plow:
						case FieldRayCaster.FieldRayCasterType.Plow:
							newNextStage = Stage.stageType.LoosenSoil;
							break;
				#endregion
				#region FieldRayCaster.FieldRayCasterType.Humidifier:
						case FieldRayCaster.FieldRayCasterType.Humidifier:
							newNextStage = Stage.stageType.watering;
							break;
				#endregion
				#region FieldRayCaster.FieldRayCasterType.ManureSpreader:
						case FieldRayCaster.FieldRayCasterType.ManureSpreader:
							newNextStage = Stage.stageType.fertilize;
							break;
				#endregion
				#region FieldRayCaster.FieldRayCasterType.Seeder:
						case FieldRayCaster.FieldRayCasterType.Seeder:

							// A seeder may plant only on a cell with no plant or one that has just
							// been fertilized; on any other cell newNextStage stays None.
							if (cell.cellPlant == null ||
								cell.currentStage == Stage.stageType.fertilize)
							{
								cell.cellPlant = plant;
								if (plant != null)
								{
									switch (plant.type)
									{
										case Plant.PlantType.wheat:
											newNextStage = Stage.stageType.plantWheat;
											break;
										case Plant.PlantType.sunflowers:
											newNextStage = Stage.stageType.plantSunFlower;
											break;
										case Plant.PlantType.corn:
											newNextStage = Stage.stageType.plantCorn;
											break;
										case Plant.PlantType.potatoHaulm:
											newNextStage = Stage.stageType.plantPotato;
											break;
										case Plant.PlantType.beetrootHaulm:
											newNextStage = Stage.stageType.plantBeetroot;
											break;
										//new
										case Plant.PlantType.fruits:
											newNextStage = Stage.stageType.plantFruit;
											break;
										case Plant.PlantType.redGrapes:
											newNextStage = Stage.stageType.plantRedGrapes;
											break;
										case Plant.PlantType.greenGrapes:
											newNextStage = Stage.stageType.plantGreenGrapes;
											break;
									}
								}
							}
							break;
				#endregion
				#region FieldRayCaster.FieldRayCasterType.Harvester:
						case FieldRayCaster.FieldRayCasterType.Harvester:
							switch (harvesterType)
							{
								case FieldRayCaster.HarvesterType.Sunflower:
								// A sunflower or corn head handles both crops: the stage follows
								// the plant on the cell, and the caster's currentHarvesterType is
								// switched to match it, a change that stays on the caster after
								// this call.
								case FieldRayCaster.HarvesterType.Corn:
									if (cell.cellPlant != null && cell.cellPlant.type == Plant.PlantType.sunflowers)
										{
											newNextStage = Stage.stageType.harvestingSunflower;
											fieldRayCaster.currentHarvesterType = FieldRayCaster.HarvesterType.Sunflower;
										}
										if (cell.cellPlant != null && cell.cellPlant.type == Plant.PlantType.corn)
										{
											newNextStage = Stage.stageType.harvestingCorn;
											fieldRayCaster.currentHarvesterType = FieldRayCaster.HarvesterType.Corn;
										}
									break;
								case FieldRayCaster.HarvesterType.Wheet:
									if (cell.cellPlant != null && cell.cellPlant.type == Plant.PlantType.wheat)
									{
										newNextStage = Stage.stageType.harvestingWheat;
									}
									break;
								case FieldRayCaster.HarvesterType.Potato:
								// Same switching as the sunflower and corn pair, for potato and
								// beetroot haulm.
								case FieldRayCaster.HarvesterType.Beetroot:
										if (cell.cellPlant != null && cell.cellPlant.type == Plant.PlantType.potatoHaulm)
										{
											newNextStage = Stage.stageType.harvestingPotato;
											fieldRayCaster.currentHarvesterType = FieldRayCaster.HarvesterType.Potato;
										}
										if (cell.cellPlant != null && cell.cellPlant.type == Plant.PlantType.beetrootHaulm)
										{
											newNextStage = Stage.stageType.harvestingBeetroot;
											fieldRayCaster.currentHarvesterType = FieldRayCaster.HarvesterType.Beetroot;
									}
									break;
								//new
								case FieldRayCaster.HarvesterType.Fruit:
									if (cell.cellPlant != null && cell.cellPlant.type == Plant.PlantType.fruits)
									{
										newNextStage = Stage.stageType.harvestingFruit;
									}
									break;
								case FieldRayCaster.HarvesterType.RedGrapes:
								case FieldRayCaster.HarvesterType.GreenGrapes:
									if (cell.cellPlant != null && cell.cellPlant.type == Plant.PlantType.redGrapes)
									{
										newNextStage = Stage.stageType.harvestingRedGrapes;
										fieldRayCaster.currentHarvesterType = FieldRayCaster.HarvesterType.RedGrapes;
									}
									if (cell.cellPlant != null && cell.cellPlant.type == Plant.PlantType.greenGrapes)
									{
										newNextStage = Stage.stageType.harvestingGreenGrapes;
										fieldRayCaster.currentHarvesterType = FieldRayCaster.HarvesterType.GreenGrapes;
									}
									break;
								case FieldRayCaster.HarvesterType.Silos:
									// Silos harvesting depends on the cell's current stage, not on
									// a plant.
									if (cell.currentStage == Stage.stageType.harvestingSilos)
									{
										newNextStage = Stage.stageType.endHarvestSilos;
									}
									break;
							}
							break;
				#endregion
				#region FieldRayCaster.FieldRayCasterType.HaulmRemover:
						case FieldRayCaster.FieldRayCasterType.HaulmRemover:
							if (cell.cellPlant != null)
							{
								if (cell.cellPlant.type == Plant.PlantType.potatoHaulm ||
									cell.cellPlant.type == Plant.PlantType.beetrootHaulm)
								{
									newNextStage = Stage.stageType.removeHaulm;
								}
							}
							break;
				#endregion
				#region FieldRayCaster.FieldRayCasterType.Leveler:
						case FieldRayCaster.FieldRayCasterType.Leveler:
							newNextStage = Stage.stageType.equalizeCrushedMass;
							break;
				#endregion
					}
					break;
				}
				#endregion
				#region fieldType = FieldType.Grass:
				case FieldType.Grass:
				{
					// The cast gives null for a cell that is not a GrassFieldCell; the Bale and
					// Compactor branches read fieldObject from it.
					GrassFieldCell grassFieldCell = cell as GrassFieldCell;
					switch (type)
					{
				#region FieldRayCaster.FieldRayCasterType.Harvester:
						case FieldRayCaster.FieldRayCasterType.Harvester:
							switch (harvesterType)
							{
				#region FieldRayCaster.HarvesterType.Wheet: //трава
								case FieldRayCaster.HarvesterType.Wheet:
								{
									if (cell.cellPlant != null)
									{
										if (cell.cellPlant.type == Plant.PlantType.grass)
										{
											newNextStage = Stage.stageType.harvestingGrass;
										}
									}
									break;
								}
								#endregion
				#region FieldRayCaster.HarvesterType.Bale: //собрать рулоны
								case FieldRayCaster.HarvesterType.Bale:
								{
									if (grassFieldCell.fieldObject != null)
									{
										if (grassFieldCell.fieldObject.fieldObjectType == FieldObject.FieldObjectType.bale)
										{
											newNextStage = Stage.stageType.harvestingBales;
										}
									}
									break;
								}
								#endregion
							}
							break;
				#endregion
				#region FieldRayCaster.FieldRayCasterType.Compactor:
						case FieldRayCaster.FieldRayCasterType.Compactor:
						{
							if (grassFieldCell.fieldObject != null)
							{
								if (grassFieldCell.fieldObject.fieldObjectType == FieldObject.FieldObjectType.cutedGrass)
								{
									newNextStage = Stage.stageType.makeBales;
								}
							}
							break;
						}
				#endregion
					}
					break;
				}
				#endregion
			}
			#endregion
				#region Проверка новой стадии на валидность к библиотеки
				// && binds tighter than ||, so a pass is accepted when the cell already targets
				// this same non-None stage, or when the cell has no target and the library allows
				// moving from its currentStage to the new stage. The library is consulted only in
				// the second case, so tempFieldObject keeps its earlier value otherwise. For
				// example, a second plow pass on a cell already targeting LoosenSoil is accepted
				// without a lookup.
				if (newNextStage != Stage.stageType.None &&
			newNextStage == cell.nextStage ||
			cell.nextStage == Stage.stageType.None &&
			MainController.instance.GetController<FieldsController>()
				.isLibraryContainsStages(cell.currentStage, newNextStage, fieldType, out tempFieldObject))
			{
				switch (fieldType)
				{
					case FieldType.Default:
					{
						// The first accepted pass on a Default field fixes the field's nextStage
						// and raises OnFieldFullFill through ChangeStage; every later cell must
						// agree with it.
						if (nextStage == Stage.stageType.None)
						{
							nextStage = newNextStage;
							if (newNextStage != Stage.stageType.None)
							{
								ChangeStage();
							}
							else
							{
								if (fieldRayCaster.currentRayCaster == FieldRayCaster.FieldRayCasterType.Harvester)
								{
									isWrongEquip = true;
								}
							}
						}
						if (nextStage == newNextStage)
						{
							cell.nextStage = newNextStage;
						}
						else
						{
							// A stage different from the field's target leaves the cell untouched;
							// a seeder asking for another crop shows the under-crop message, and
							// any other tool shows the wrong-equipment message.
							cell.cellPlant = oldCellPlant;
							if (fieldRayCaster.currentRayCaster == FieldRayCaster.FieldRayCasterType.Seeder)
							{
								if (newNextStage != Stage.stageType.None)
								{
									isUnderCultivation = true;
								}
							}
							else
							{
								isWrongEquip = true;
							}
						}
					}
						break;
					// Silos and Grass fields keep no field-wide target, so the cell takes whatever
					// stage was accepted.
					default:
					{
						cell.nextStage = newNextStage;
					}
						break;
				}
				if (isWrongEquip)
				{
					(MainController.instance.GetController<GUIController>().FindScreen<ScreenMessages>() as ScreenMessages).Show_MSG("Wrong equipment");
				}
				else if (isUnderCultivation)
				{
					(MainController.instance.GetController<GUIController>().FindScreen<ScreenMessages>() as ScreenMessages).Show_MSG("This field is under crop already");
				}
				return true; //вохвращяет что валидно
			}
			#endregion
			// On rejection the plant is restored, and messages are shown only for Default fields.
			cell.cellPlant = oldCellPlant;
			switch (fieldType)
			{
				case FieldType.Default:
				{
					if (nextStage != newNextStage)
					{
						if (fieldRayCaster.currentRayCaster == FieldRayCaster.FieldRayCasterType.Harvester)
						{
							// Checked through the enum name text. A harvester on a sunflower cell
							// while the field targets harvestingWheat shows no message, because
							// that name contains "harvesting".
							if (!nextStage.ToString().Contains("harvesting"))
							{
								isWrongEquip = true;
							}
						}
						else
						if (cell.nextStage == Stage.stageType.None)
						{
							isWrongEquip = true;
						}
					}
					else
					{
						if (cell.nextStage == Stage.stageType.None &&
							nextStage == Stage.stageType.None &&
							fieldRayCaster.currentRayCaster == FieldRayCaster.FieldRayCasterType.Harvester)
						{
							isWrongEquip = true;
						}
					}
				}
					break;
			}
			if (isWrongEquip)
			{
				(MainController.instance.GetController<GUIController>().FindScreen<ScreenMessages>() as ScreenMessages).Show_MSG("Wrong equipment");
			}
			else if (isUnderCultivation)
			{
				(MainController.instance.GetController<GUIController>().FindScreen<ScreenMessages>() as ScreenMessages).Show_MSG("This field is under crop already");
			}
			return false;
		}

		/// <summary>
		/// Returns whether the cell's target stage matches the tool, and outputs the texture tile
		/// to paint. The tiles match those AutoFill uses for the matching stage, for example Plow
		/// 1,0 with LoosenSoil and Seeder 3,0 with the planting stages. When no branch sets a tile,
		/// both outputs stay -1 and the result is false.
		/// </summary>
		private bool CheckIsAllowedToChange(FieldCell cell, FieldRayCaster.FieldRayCasterType type, FieldRayCaster.HarvesterType harvesterType, out int TextureXPos, out int TextureYPos) //проверяет можно ли изменить поверхности поля
		{
			TextureXPos = -1; //начала поврехность перешла
			TextureYPos = -1; 

			bool isAllowedToChange = false; //заполнять поле?

			#region Выбор новой позиции для изменения
			switch (fieldType)
			{
				#region fieldType = FieldType.Default
				case FieldType.Default:
				case FieldType.Silos:
				{
					switch (type)
					{
						case FieldRayCaster.FieldRayCasterType.Harvester://уборка

							#region уборка не пустого поля
							if (cell.cellPlant != null)
							{

								#region раставление текстуры поля
								// Any harvester over a planted cell sets tile 0,0 first, even when
								// the head and crop do not match and the change is refused; fruit
								// and grape harvests replace it with 1,1.
								TextureXPos = 0;
								TextureYPos = 0;
								#endregion

								if (harvesterType == FieldRayCaster.HarvesterType.Wheet
								    && cell.cellPlant.type == Plant.PlantType.wheat)
								{
									if (cell.nextStage == Stage.stageType.harvestingWheat)
									{
										isAllowedToChange = true;
									}
								}
								else
								if (harvesterType == FieldRayCaster.HarvesterType.Sunflower
								    && cell.cellPlant.type == Plant.PlantType.sunflowers)
								{
									if (cell.nextStage == Stage.stageType.harvestingSunflower)
									{
										isAllowedToChange = true;
									}
								}
								else
								if (harvesterType == FieldRayCaster.HarvesterType.Corn
								    && cell.cellPlant.type == Plant.PlantType.corn)
								{
									if (cell.nextStage == Stage.stageType.harvestingCorn)
									{
										isAllowedToChange = true;
									}
								}
								else
								if (harvesterType == FieldRayCaster.HarvesterType.Potato
								    && cell.cellPlant.type == Plant.PlantType.potatoHaulm)
								{
									if (cell.nextStage == Stage.stageType.harvestingPotato)
									{
										isAllowedToChange = true;
									}
								}
								else
								if (harvesterType == FieldRayCaster.HarvesterType.Beetroot
								    && cell.cellPlant.type == Plant.PlantType.beetrootHaulm)
								{
									if (cell.nextStage == Stage.stageType.harvestingBeetroot)
									{
										isAllowedToChange = true;
									}
								}
								//new
								else
								if (harvesterType == FieldRayCaster.HarvesterType.Fruit
									&& cell.cellPlant.type == Plant.PlantType.fruits)
								{
									if (cell.nextStage == Stage.stageType.harvestingFruit)
									{
										isAllowedToChange = true;
										TextureXPos = 1;
										TextureYPos = 1;
									} }
								else
								if (harvesterType == FieldRayCaster.HarvesterType.RedGrapes
									&& cell.cellPlant.type == Plant.PlantType.redGrapes)
								{
									if (cell.nextStage == Stage.stageType.harvestingRedGrapes)
									{
										isAllowedToChange = true;
										TextureXPos = 1;
										TextureYPos = 1;
									}
								}
								else
								if (harvesterType == FieldRayCaster.HarvesterType.GreenGrapes
									&& cell.cellPlant.type == Plant.PlantType.greenGrapes)
								{
									if (cell.nextStage == Stage.stageType.harvestingGreenGrapes)
									{
										isAllowedToChange = true;
										TextureXPos = 1;
										TextureYPos = 1;
									}
								}
							}
							#endregion

							#region собрать силос
							else
							{
								// A cell without a plant can only be harvested for silos, and only
								// once its target is endHarvestSilos.
								if (harvesterType == FieldRayCaster.HarvesterType.Silos
								    && cell.nextStage == Stage.stageType.endHarvestSilos)
								{
									isAllowedToChange = true;
									TextureXPos = 0;
									TextureYPos = 2;
								}
							}
							#endregion

							break;
						case FieldRayCaster.FieldRayCasterType.Humidifier:
							#region распылитель
							TextureXPos = 0;
							TextureYPos = 1;
							if (cell.nextStage == Stage.stageType.watering)
							{
								isAllowedToChange = true;
							}
							#endregion
							break;
						case FieldRayCaster.FieldRayCasterType.ManureSpreader:
							#region посыпать удобрение
							TextureXPos = 2;
							TextureYPos = 0;
							if (cell.nextStage == Stage.stageType.fertilize)
							{
								isAllowedToChange = true;
							}
							#endregion
							break;
						case FieldRayCaster.FieldRayCasterType.Plow:
							#region вспахать
							TextureXPos = 1;
							TextureYPos = 0;
							if (cell.nextStage == Stage.stageType.LoosenSoil)
							{
								isAllowedToChange = true;
							}
							#endregion
							break;
						case FieldRayCaster.FieldRayCasterType.Seeder:
							#region цветы
							TextureXPos = 3;
							TextureYPos = 0;
							if (cell.nextStage == Stage.stageType.plantSunFlower ||
								cell.nextStage == Stage.stageType.plantWheat ||
								cell.nextStage == Stage.stageType.plantCorn ||
								cell.nextStage == Stage.stageType.plantPotato ||
								cell.nextStage == Stage.stageType.plantBeetroot ||
								cell.nextStage == Stage.stageType.plantFruit ||
								cell.nextStage == Stage.stageType.plantRedGrapes ||
								cell.nextStage == Stage.stageType.plantGreenGrapes)
							{
								isAllowedToChange = true;
							}
							#endregion
							break;
						case FieldRayCaster.FieldRayCasterType.HaulmRemover:
							#region срезать ботву
							TextureXPos = 1; //вместо 3x0 //1
							TextureYPos = 1;
							if (cell.nextStage == Stage.stageType.removeHaulm)
							{
								isAllowedToChange = true;
							}
							#endregion
							break;
						case FieldRayCaster.FieldRayCasterType.Leveler:
							#region разравнять выушенную массу
							TextureXPos = 1;
							TextureYPos = 1;
							if (cell.nextStage == Stage.stageType.equalizeCrushedMass)
							{
								isAllowedToChange = true;
							}
							#endregion
							break;
					}
				}
					break;
				#endregion
				#region fieldType = FieldType.Grass;
				case FieldType.Grass:
				{
					GrassFieldCell grassFieldCell = cell as GrassFieldCell;
					switch (type)
					{
						#region	FieldRayCaster.FieldRayCasterType.Harvester:
						case FieldRayCaster.FieldRayCasterType.Harvester:
						{
							if (cell.cellPlant != null)//есть ячейка с растением
							{							
								switch (harvesterType)
								{
									#region FieldRayCaster.HarvesterType.Wheet: //трава
									case FieldRayCaster.HarvesterType.Wheet:
									{
										if (cell.nextStage == Stage.stageType.harvestingGrass)
										{
											isAllowedToChange = true;
											#region раставление текстуры поля
											TextureXPos = 3;
											TextureYPos = 0;
											#endregion
										}
									}
										break;
									#endregion
								}
							}
							else //вышкшая брикетами трава
							{
								if (grassFieldCell.fieldObject != null)
								{
									if (harvesterType == FieldRayCaster.HarvesterType.Bale)
									{
										if (cell.nextStage == Stage.stageType.harvestingBales)
										{
											isAllowedToChange = true;
											TextureXPos = 0;
											TextureYPos = 1;
										}
									}
								}
							}
							break;
						}
							#endregion
						#region FieldRayCaster.FieldRayCasterType.Compactor:
						case FieldRayCaster.FieldRayCasterType.Compactor:
						{
							if (grassFieldCell.fieldObject != null)
							{
								if (cell.nextStage == Stage.stageType.makeBales)
								{
									isAllowedToChange = true;
									TextureXPos = 1;
									TextureYPos = 0;
								}
							}
						}
							break;
						#endregion
					}
				}
					break;
				#endregion
			}
			// Catches every case where no branch chose a tile, such as a plow on a Grass field.
			if (TextureXPos == -1 && TextureYPos == -1) //если не измели тектстуру
			{
				isAllowedToChange = false;
			}
			#endregion

			return isAllowedToChange;
		}

		/// <summary>
		/// When the given progress reaches autoFillProcentForCell, the cell takes the new texture
		/// and any library field object. StageAtCellComplite is then raised, the cell's progress
		/// reset, the field saved and, outside the tutorial, the daily reward count advanced. In
		/// tutorial mode, every call also recomputes preset progress, whether or not the cell
		/// completed. The summaryProgress parameter hides the field of the same name, so the
		/// tutorial step writes both explicitly.
		/// </summary>
		private void CheckEndStage(FieldCell cell, float summaryProgress, int TextureXPos, int TextureYPos)
		{
			if (summaryProgress >= autoFillProcentForCell) //если достаточно ячейик заполенно
			{
				if (cell is GrassFieldCell && tempFieldObject != null)
				{
					(cell as GrassFieldCell).fieldObject = tempFieldObject;
				}
				cell.texturePos.Set(TextureXPos, TextureYPos); //изменить тектуру ячейки

				if (StageAtCellComplite != null)
				{
					StageAtCellComplite(cell.currentStage, cell.nextStage, this, cell);
				}
				cell.ResetProgress(TextureXPos, TextureYPos); // сбросить процент заполения ячейки
				Save();
				if (DataController.Instance.mode != DataController.GameMode.TUTORIAL)
				{
					DailyRewardScript.instance.AddUpdateCount();
				}
			}

			if (MainController.instance.GetController<DataController>().mode == DataController.GameMode.TUTORIAL)
			{
				if (isNeedAtTutorial)
				{
					summaryProgress = this.summaryProgress = getSummaryProgressForPresets(); //расчет процента заполненных ячеек поля
					if (isNeedShowMessageAtTutorial)
					{
						ShowPercentsMessage(presetAutoFillProcent);
					}
					// StageComplite is raised on every paint once tutorial progress reaches the
					// preset target, not only the first time.
					if (summaryProgress >= presetAutoFillProcent)
					{
						if (StageComplite != null)
						{
							StageComplite(presetCurrentStageType, this); //если достаточное кол. заполнено - пребразовать поле в следующую стадию состояния (появление грузовика на меш поле и тд.)
						}
					}
				}
			}
		}
		/// <summary>
		/// Compares progress as a share of the target with the next milestone. With a target of 0.5
		/// and progress 0.12 the share is 0.24, above 0.1, so the 10% message shows and the
		/// milestone moves to 0.2. Only one milestone is passed per call. A target of 0 gives an
		/// infinite share for progress above 0, while progress 0 gives NaN and shows nothing.
		/// </summary>
		private void ShowPercentsMessage(float autoFillProcent)
		{
			if ((summaryProgress / autoFillProcent) > nextTipProcentShow)
			{
				MainController controllerMain = MainController.instance;
				GUIController controllerGUI = null;
				ScreenMessages screenMSG = null;
				if (controllerMain != null)
				{
					controllerGUI = controllerMain.GetController<GUIController>();
				}

				if (controllerGUI != null)
				{
					screenMSG = MainController.instance.GetController<GUIController>().FindScreen<ScreenMessages>() as ScreenMessages;
				}

				if (controllerMain != null && controllerGUI != null && screenMSG != null)
				{
					(MainController.instance.GetController<GUIController>().FindScreen<ScreenMessages>() as ScreenMessages).Show_MSG("You've done " + (int)Math.Round(nextTipProcentShow * 100) + " % of the work, keep it up!");
				}
				nextTipProcentShow += 0.1f;
			}
		}

		/// <summary>
		/// Runs AutoFill after a 0.1 second delay.
		/// </summary>
		private IEnumerator cr_fill_field()
		{
			yield return new WaitForSeconds(0.1f);
			AutoFill();
		}

		[ContextMenu("Auto fill")]
		public void AutoFill()
		{
			foreach (var cell in fieldCell)
			{
				switch (cell.currentStage)
				{
					case Stage.stageType.None:
					{
						Vector2 texturePos = MainController.instance.GetController<FieldsController>().GetDefaultFieldTexturePosByType(fieldType);
						cell.FillField((int) texturePos.x, (int) texturePos.y);
					}
						break;
					case Stage.stageType.LoosenSoil:
					{
						cell.FillField(1, 0);
					}
						break;
					case Stage.stageType.fertilize:
					{
						cell.FillField(2, 0);
					}
						break;
					case Stage.stageType.plantWheat:
					case Stage.stageType.plantSunFlower:
					case Stage.stageType.plantCorn:
					case Stage.stageType.plantPotato:
					case Stage.stageType.plantBeetroot:
					case Stage.stageType.plantFruit:
					case Stage.stageType.plantRedGrapes:
					case Stage.stageType.plantGreenGrapes:
					{
						cell.FillField(3, 0);
					}
						break;
					case Stage.stageType.watering:
					{
						cell.FillField(0, 1);
					}
						break;
					case Stage.stageType.harvestingWheat:
					case Stage.stageType.harvestingSunflower:
					case Stage.stageType.harvestingCorn:
						//другая может не совпадать
					{
						cell.FillField(0, 0);
					}
						break;
					case Stage.stageType.removeHaulm:
					{
						cell.FillField(1, 1); // одинаково только потому что ботву нет в примерах для травы
					}
						break;
					case Stage.stageType.fillCrushedMass:
					{
						cell.FillField(1, 2); //не действует на траву
					}
						break;
					case Stage.stageType.equalizeCrushedMass:
					{
						cell.FillField(1, 1); // одинаково только потому что ботву нет в примерах для травы
					}
						break;
					case Stage.stageType.makeSilos:
					{
						cell.FillField(2, 2);
					}
						break;
					case Stage.stageType.harvestingSilos:
					{
						cell.FillField(3, 2);
					}
						break;
						#region травастенка
					case Stage.stageType.plantGrass:
					{
						cell.FillField(0, 1);
					}
						break;
					case Stage.stageType.harvestingGrass:
					{
						cell.FillField(3, 0);
					}
						break;
					case Stage.stageType.makeBales:
					{
						cell.FillField(1, 0);
					}
						break;
					case Stage.stageType.harvestingBales:
					{
						cell.FillField(0, 1);
					}
						break;
						#endregion
				}
			}
		}

		/// <summary>
		/// Called when a Default field's progress reaches 1. With the timer enabled, it saves the
		/// duration, an optional grow notification and the running timer, and the stage advances
		/// later. Otherwise it advances at once.
		/// </summary>
		private void ResetProgress()
		{
			Debug.Log("reset field progress");
			summaryProgress = 0; //сбросить долю состояния поля у которых ячейки изменились с текущей стадии при переходе в след. стадию )
			if (isNeedUseStageTimer)
			{
				// Starts at 0.1 rather than 0 because LoadFieldStageTime reads a saved 0 as no
				// running timer.
				stageTimer = 0.1f;		//ставим таймер для следующей стадии состояния поля
				StartStageTimer();
				timeToEndStage = MainController.instance.GetController<FieldsController>().GetTimeToNextStage(this);
				FieldStageData data = MainController.instance.GetController<FieldsController>().GetDataToNextStage(this);
				if (data.isNeedSendNotification)
				{
					// The notification delay is timeToEndStage truncated to whole seconds.
					plantGrowNotification = NotificationNotifier.instance.SendNotificationByType(NotificationType.fieldPlantGrown, (int) timeToEndStage);
				}
				Save();
			}
			else
			{
				EndStage();			//если не надо ничего ждать. время нужно для окончания трансформации поля и других событий
			}
		}

		/// <summary>
		/// Only sets the flag; time is counted in UpdateAcions.
		/// </summary>
		private void StartStageTimer()
		{
			isStageTimerStarted = true;
		}

		/// <summary>
		/// Moves the field to its next stage, or back to None when Stage.IsEndOfCycleStage says the
		/// cycle is over. An end of cycle also logs a free-play analytics event and counts one more
		/// use. The new state is saved before OnFieldFullFill and the progress event run. Watering
		/// starts plant growth and records it for reload, while any other stage clears that record.
		/// </summary>
		private void EndStage()
		{
			if (Stage.IsEndOfCycleStage(nextStage))
			{
				if (DataController.Instance.mode == DataController.GameMode.FREEPLAY)
				{
								string eventName = "end field culture cycle";
						var parameters = new Dictionary<string, object>();
						parameters.Add("end stage type ", nextStage);
						UnityEngine.Analytics.Analytics.CustomEvent(eventName, parameters);
				}

				usageCount++;
				currentStage = Stage.stageType.None;
			}
			else
			{
				currentStage = nextStage;
				if (fieldWork != null)
				{
					fieldWork(nextStage);
				}
			}
			nextStage = Stage.stageType.None;
			Save();
			ChangeStage();
			if (OnFieldSummaryProgressChanged != null)
			{
				OnFieldSummaryProgressChanged(summaryProgress);
			}
			if (currentStage == Stage.stageType.watering)
			{
				TryGrowPlants();
			}
			else
			{
				PlayerPrefs.SetInt(prefsName + "isNeedGrowPlants", 0);
			}

			if (plantGrowNotification != null)
			{
				ELANManager.CancelLocalNotification(plantGrowNotification.notification.ID);
			}

		}

		/// <summary>
		/// Only raises OnFieldFullFill; it runs when a Default field first takes a target, when a
		/// stage ends, and once per cell in SetPresets.
		/// </summary>
		private void ChangeStage()
		{
			if (OnFieldFullFill != null)
			{
				OnFieldFullFill();
			}
		}

		[ContextMenu("TryGrowPlants")]
		private void TryGrowPlants()
		{
			if (fieldCell.Count > 0)
			{
				foreach (var cell in fieldCell)
				{
					cell.CreatePossiblePlants();
				}
			}
			PlayerPrefs.SetInt(prefsName + "isNeedGrowPlants", 1);
		}

		/// <summary>
		/// Only logs that a cell was left; no state changes.
		/// </summary>
		public void CellWasLeft(FieldCell cell)
		{
			Debug.Log("Покинул ячейку");
		}

		[ContextMenu("GenerateField")]
		public void GenerateField()
		{
			ClearField(); //перезаписать поле
			
			Vector3 newPosition = new Vector3();
			Vector3 rayCastPosition = new Vector3();
			RaycastHit hitinfo = new RaycastHit();
			for (int i = 0; i < FieldWidth; i++)	//генерация
			{
				for (int j = 0; j < FieldHeight; j++)
				{
					if (!sameHeight)
					{
						newPosition.x = transform.position.x + i * step;
						newPosition.y = transform.position.y + 100f;
						newPosition.z = transform.position.z + j * step;
						Ray ray = new Ray(newPosition, Vector3.down);
						// Casts from 100 above, 1000 long, against GroundTerrain. A miss leaves a
						// zero hit point and no cell is created, so the list holds fewer cells and
						// later indices shift. A hit exactly at the world origin is skipped the
						// same way.
						Physics.Raycast(ray, out hitinfo, 1000f, GroundTerrain);
						if (hitinfo.point != Vector3.zero)
						{
							rayCastPosition.x = hitinfo.point.x;
							rayCastPosition.y = hitinfo.point.y + 0.1f;
							rayCastPosition.z = hitinfo.point.z;
							FieldCell newCell = Instantiate(fieldCellPrefub, rayCastPosition, Quaternion.identity);
							fieldCell.Add(newCell);
							newCell.parentField = this;
							newCell.transform.parent = transform;
							ChangeMeshUV changeMeshUV = newCell.GetComponent<ChangeMeshUV>();
							if (changeMeshUV)
							{
								changeMeshUV.FIELD_WIDTH = (int) defaultFieldSize.x;
								changeMeshUV.FIELD_HEIGHT = (int) defaultFieldSize.y;
								changeMeshUV.GenerateMesh(cellSizeCoef);
							}
						}
					}
					else
					{
						rayCastPosition.x = transform.position.x + i * step;
						rayCastPosition.y = transform.position.y + 0.05f;
						rayCastPosition.z = transform.position.z + j * step;
						FieldCell newCell = Instantiate(fieldCellPrefub, rayCastPosition, Quaternion.identity);
						fieldCell.Add(newCell);
						newCell.parentField = this;
						newCell.transform.parent = transform;
						ChangeMeshUV changeMeshUV = newCell.GetComponent<ChangeMeshUV>();
						if (changeMeshUV)
						{
							changeMeshUV.FIELD_WIDTH = (int) defaultFieldSize.x;
							changeMeshUV.FIELD_HEIGHT = (int) defaultFieldSize.y;
							changeMeshUV.GenerateMesh(cellSizeCoef);
						}
					}
				}
			}
		}

		/// <summary>
		/// Averages per-cell progress. A cell still at the field's currentStage adds its painted
		/// share, cellsUpdated over FIELD_WIDTH times FIELD_HEIGHT, but only while the field has a
		/// target. A cell at any other stage adds 1. With four cells at 1, 10 of 25, 0 and 0 the
		/// sum is 1.4 and the result 0.35. The field briefly holds the raw sum, and an empty list
		/// gives 0.
		/// </summary>
		public float getSummaryProgress() //высчитать процент заполения поля в следующую стадию состояния поля. прогресс
		{
			summaryProgress = 0;
			int cellCount = 0; 
			foreach (var cell in fieldCell)
			{
				ChangeMeshUV meshUv = cell.GetComponent<ChangeMeshUV>();
				cellCount++;
				if (cell.currentStage == currentStage)
				{
					if (nextStage != Stage.stageType.None)
					{
						summaryProgress += (float) meshUv.cellsUpdated/(float) (meshUv.FIELD_WIDTH*meshUv.FIELD_HEIGHT);
					}
				}
				else
				{
					summaryProgress += 1;
				}
			}
			if (cellCount > 0)
			{
				return summaryProgress/cellCount; //расчитать %
			}
			return 0;
		}

		[ContextMenu("Clear field")]
		public void ClearField()
		{
			summaryProgress = 0;
			foreach (var cell in fieldCell)
			{
				DestroyImmediate(cell.gameObject);
			}
			fieldCell.Clear();
		}

		[ContextMenu("Save")]
		public void Save()
		{
			if (MainController.instance.GetController<DataController>().mode != DataController.GameMode.FREEPLAY || isTestSave)
			{
				return;
			}

			PlayerPrefs.SetInt(prefsName + "_cellCount", fieldCell.Count); //сохранить кол. ячеек поля

			for (int i = 0; i < fieldCell.Count; i++)
			{
				string key = i.ToString();
				PlayerPrefs.SetInt(prefsName + "_current" + key, (int) fieldCell[i].currentStage); //сохранить текущую стадию состояния ячейки
				PlayerPrefs.SetInt(prefsName + "_next" + key, (int) fieldCell[i].nextStage); //сохранить следующую стадию состояния ячейки
				PlayerPrefs.SetInt(prefsName + "_texture_x" + key, (int) fieldCell[i].texturePos.x); //сохранить сдвиг текстуры ячейки
				PlayerPrefs.SetInt(prefsName + "_texture_y" + key, (int) fieldCell[i].texturePos.y); //сохранить сдвиг текстуры ячейки
				if (fieldCell[i].cellPlant != null)
				{
					PlayerPrefs.SetInt(prefsName + "_plant" + key, (int) fieldCell[i].cellPlant.type); //сохранить тип растения на ячейки
				}
				else
				{
					PlayerPrefs.DeleteKey(prefsName + "_plant" + key);
				}
				if (fieldType == FieldType.Grass)
				{
					if ((fieldCell[i] as GrassFieldCell).fieldObject != null)
					{
						PlayerPrefs.SetInt(prefsName + "_fieldObj" + key, (int) (fieldCell[i] as GrassFieldCell).fieldObject.fieldObjectType);  //сохранить тип объекта на ячейки
					}
					else
					{
						PlayerPrefs.DeleteKey(prefsName + "_fieldObj" + key);
					}
					(fieldCell[i] as GrassFieldCell).Save(i);
				}
			}
			PlayerPrefs.SetInt(prefsName + "_current", (int) currentStage); //сохранить текущую стадию состояния поля
			PlayerPrefs.SetInt(prefsName + "_next", (int) nextStage); //сохранить следующую стадию состояния поля
			PlayerPrefs.SetFloat(prefsName + "_summaryProgress", summaryProgress); //сохранить прогресс состояния поля
			PlayerPrefs.SetInt(prefsName + "_usageCount", usageCount); //сохранить кол. исполозования поля
			SaveFieldStageTime(); //сохранить данные таймера стадии
			SavePurchase(); //сохранить данные покупки
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Same mode and isTestSave guard as Save; the flag is stored as 1 or 0.
		/// </summary>
		private void SavePurchase()
		{
			if (MainController.instance.GetController<DataController>().mode != DataController.GameMode.FREEPLAY || isTestSave)
			{
				return;
			}

			PlayerPrefs.SetInt(prefsName + "_isPurchased", isPurchased ? 1 : 0);
		}

		/// <summary>
		/// Same guard as Save; the stored stageTimer of 0 is what marks no running timer.
		/// </summary>
		public void SaveFieldStageTime()
		{
			if (MainController.instance.GetController<DataController>().mode != DataController.GameMode.FREEPLAY || isTestSave)
			{
				return;
			}
			PlayerPrefs.SetFloat(prefsName + "_stageTimer", stageTimer);
			PlayerPrefs.SetFloat(prefsName + "_timeToEndStage", timeToEndStage);
		}

		/// <summary>
		/// Runs only in free play and only fills cells that already exist, so GenerateField must
		/// come first. Missing per-cell keys fall back to None, the field type's default tile or a
		/// null plant. Each cell is then reset with its loaded tile. Missing field-level keys read
		/// as 0. The closing Save writes the loaded values back.
		/// </summary>
		public void Load()
		{

			if (MainController.instance.GetController<DataController>().mode != DataController.GameMode.FREEPLAY)
			{
				return;
			}

			for (int i = 0; i < fieldCell.Count; i++)
			{
				string key = i.ToString();
				if (PlayerPrefs.HasKey(prefsName + "_current" + key))
				{
					fieldCell[i].currentStage = (Stage.stageType) PlayerPrefs.GetInt(prefsName + "_current" + key); //загрузить текущую стадию состояния ячейки
				}
				else
				{
					fieldCell[i].currentStage = Stage.stageType.None;
				}
				if (PlayerPrefs.HasKey(prefsName + "_next" + key))
				{
					fieldCell[i].nextStage = (Stage.stageType) PlayerPrefs.GetInt(prefsName + "_next" + key); //загрузить следующую стадию состояния ячейки
				}
				else
				{
					fieldCell[i].nextStage = Stage.stageType.None;
				}
				if (PlayerPrefs.HasKey(prefsName + "_texture_x" + key))
				{
					fieldCell[i].texturePos.x = PlayerPrefs.GetInt(prefsName + "_texture_x" + key);
				}
				else
				{
					fieldCell[i].texturePos.x = MainController.instance.GetController<FieldsController>().GetDefaultFieldTexturePosByType(fieldType).x;
				}
				if (PlayerPrefs.HasKey(prefsName + "_texture_y" + key))
				{
					fieldCell[i].texturePos.y = PlayerPrefs.GetInt(prefsName + "_texture_y" + key);
				}
				else
				{
					fieldCell[i].texturePos.y = MainController.instance.GetController<FieldsController>().GetDefaultFieldTexturePosByType(fieldType).y;
				}
				if (PlayerPrefs.HasKey(prefsName + "_plant" + key))
				{
					fieldCell[i].cellPlant = MainController.instance.GetController<FieldsController>().findPlant((Plant.PlantType) PlayerPrefs.GetInt(prefsName + "_plant" + key));
				}
				else
				{
					fieldCell[i].cellPlant = null;
				}
				if (fieldType == FieldType.Grass)
				{
					if (PlayerPrefs.HasKey(prefsName + "_fieldObj" + key))
					{
						(fieldCell[i] as GrassFieldCell).fieldObject = MainController.instance.GetController<FieldsController>().findFieldObject((FieldObject.FieldObjectType) PlayerPrefs.GetInt(prefsName + "_fieldObj" + key));
					}
					else
					{
						(fieldCell[i] as GrassFieldCell).fieldObject = null;
					}
					(fieldCell[i] as GrassFieldCell).Load(i);
				}
				fieldCell[i].ResetProgress((int) fieldCell[i].texturePos.x, (int) fieldCell[i].texturePos.y);
			}
			currentStage = (Stage.stageType) PlayerPrefs.GetInt(prefsName + "_current");
			nextStage = (Stage.stageType) PlayerPrefs.GetInt(prefsName + "_next");
			summaryProgress = PlayerPrefs.GetFloat(prefsName + "_summaryProgress");
			usageCount = PlayerPrefs.GetInt(prefsName + "_usageCount");
			LoadFieldStageTime();
			LoadPurchase();
			Save();
		}

		/// <summary>
		/// An existing saved flag overrides the inspector value; without one, the inspector value
		/// is written so later loads find it.
		/// </summary>
		private void LoadPurchase()
		{
			if (MainController.instance.GetController<DataController>().mode != DataController.GameMode.FREEPLAY)
			{
				return;
			}

			if (PlayerPrefs.HasKey(prefsName + "_isPurchased") == true)
			{
				isPurchased = PlayerPrefs.GetInt(prefsName + "_isPurchased") == 1 ? true : false;
			}
			else
			{
				PlayerPrefs.SetInt(prefsName + "_isPurchased", isPurchased ? 1 : 0);
			}
			SavePurchase();
		}

		/// <summary>
		/// Runs once per instance and only in free play. A saved stageTimer of 0 leaves the timer
		/// stopped. Otherwise FieldsController.GetDifference() is added and the timer restarted: a
		/// saved 30 plus a difference of 100 gives 130, and with timeToEndStage 120 the next
		/// UpdateAcions ends the stage.
		/// </summary>
		public void LoadFieldStageTime()
		{
			if (MainController.instance.GetController<DataController>().mode != DataController.GameMode.FREEPLAY)
			{
				return;
			}
			if (!isStageTimerLoad)
			{
				isStageTimerLoad = true;
				stageTimer = PlayerPrefs.GetFloat(prefsName + "_stageTimer");
				if (stageTimer != 0)
				{
					timeToEndStage = PlayerPrefs.GetFloat(prefsName + "_timeToEndStage");
					stageTimer += MainController.instance.GetController<FieldsController>().GetDifference();
					StartStageTimer();
				}
			}
		}

		/// <summary>
		/// Adds value seconds only to a timer that has been loaded and is running; the stage ends
		/// at the next UpdateAcions if the total reaches timeToEndStage.
		/// </summary>
		public void AddTimeToStageTimer(int value)
		{
			if (isStageTimerLoad && isStageTimerStarted)
			{
				stageTimer += value;
			}
		}

		[ContextMenu("Clear Prefs")]
		public void ClearPrefs()
		{
			int cellCount = PlayerPrefs.GetInt(prefsName + "_cellCount", fieldCell.Count); //загрузить кол. ячеек
			for (int i = 0; i < cellCount; i++)
			{
				string key = i.ToString();
				PlayerPrefs.DeleteKey(prefsName + "_current" + key); //удалить текущую стадию состояния ячейки
				PlayerPrefs.DeleteKey(prefsName + "_next" + key); //удалить следующую стадию состояния ячейки
				PlayerPrefs.DeleteKey(prefsName + "_texture_x" + key);
				PlayerPrefs.DeleteKey(prefsName + "_texture_y" + key);
				PlayerPrefs.DeleteKey(prefsName + "_plant" + key);
			}
			PlayerPrefs.DeleteKey(prefsName + "_isPurchased");
		}

		/// <summary>
		/// Applies the tutorial presets to every cell. A preset stage is written into the cell and
		/// the field, raising OnFieldFullFill once per cell. A non-null preset plant replaces the
		/// cell's plant, and plants are created on cells at watering or plantGrass. Grass cells get
		/// the preset object, and stage objects appear at harvestingGrass, makeBales or
		/// harvestingBales. The Preset methods must run before generation reaches this call.
		/// </summary>
		public void SetPresets()
		{
			foreach (var cell in fieldCell)
			{
				if (isSetPreCurStage)
				{
					cell.currentStage = presetCurrentStageType;
					currentStage = presetCurrentStageType;
					ChangeStage();
				}
				if (presetPlant)
				{
					cell.cellPlant = presetPlant;
				}
				if (cell.cellPlant != null)
				{
					if (cell.currentStage == Stage.stageType.watering ||
						cell.currentStage == Stage.stageType.plantGrass)
					{
						cell.CreatePlants(cell.cellPlant, cellSizeCoef);
					}
				}
				if (cell is GrassFieldCell)
				{
					if (presetObject)
					{
						(cell as GrassFieldCell).fieldObject = presetObject;
					}
					if ((cell as GrassFieldCell).fieldObject != null)
					{
						if (cell.currentStage == Stage.stageType.harvestingGrass ||
							cell.currentStage == Stage.stageType.makeBales ||
							cell.currentStage == Stage.stageType.harvestingBales)
						{
							(cell as GrassFieldCell).CreateStageObjects((cell as GrassFieldCell).fieldObject, cellSizeCoef);
						}
					}
				}
			}
		}

		/// <summary>
		/// Stores the stage for SetPresets and tutorial progress; nothing is applied until
		/// SetPresets runs.
		/// </summary>
		public void PresetCurrentFieldStage(Stage.stageType stageType)
		{
			isSetPreCurStage = true;
			presetCurrentStageType = stageType;
		}

		public void PresetPlant(Plant plant)
		{
			isSetPrePlant = true;
			presetPlant = plant;
		}

		public void PresetObject(FieldObject fieldObject)
		{
			isSetPreObject = true;
			presetObject = fieldObject;
		}

		/// <summary>
		/// Sets the tutorial progress target used by CheckEndStage and ShowPercentsMessage.
		/// </summary>
		public void PresetAutoFillProcent(float percent)
		{
			isSetPreAutoFillProcent = true;
			presetAutoFillProcent = percent;
		}

		/// <summary>
		/// The default way mirrors getSummaryProgress, measured against presetCurrentStageType. The
		/// other way gives the share of cells already at that stage: 3 of 10 gives 0.3. Like
		/// getSummaryProgress it leaves the raw sum in the field, and an empty list gives 0.
		/// </summary>
		public float getSummaryProgressForPresets(bool isFirstWay = true) //высчитать процент заполения поля в следующую стадию состояния поля. прогресс
		{
			summaryProgress = 0;
			int cellCount = 0;
			foreach (var cell in fieldCell)
			{
				ChangeMeshUV meshUv = cell.GetComponent<ChangeMeshUV>();
				cellCount++;
				if (isFirstWay) //способ вычисления прогресса
				{
					if (cell.currentStage == presetCurrentStageType)
					{
						if (nextStage != Stage.stageType.None)
						{
							summaryProgress += (float)meshUv.cellsUpdated / (meshUv.FIELD_WIDTH * meshUv.FIELD_HEIGHT);
						}
					}
					else
					{
						summaryProgress += 1;
					}
				}
				else
				{
					if (cell.currentStage == presetCurrentStageType)
					{
						summaryProgress += 1;
					}
				}
			}
			if (cellCount > 0)
			{
				return summaryProgress / cellCount; //расчитать %
			}
			return 0;
		}

		/// <summary>
		/// Tells whether a harvester head collects a product; the corn head also accepts
		/// CrushedMass, and any other pair, including HarvesterType.None, gives false.
		/// </summary>
		public static bool IsEquelsHarvesterTypeAndProductType(FieldRayCaster.HarvesterType harvesterType, ProductType productType)
		{
			switch (harvesterType)
			{
				case FieldRayCaster.HarvesterType.Wheet:
				{
					if (productType == ProductType.Wheat)
					{
						return true;
					}
				}
					break;
				case FieldRayCaster.HarvesterType.Sunflower:
				{
					if (productType == ProductType.Sunflower)
					{
						return true;
					}
				}
					break;
				case FieldRayCaster.HarvesterType.Corn:
				{
					if (productType == ProductType.Corn)
					{
						return true;
					}
					if (productType == ProductType.CrushedMass)
					{
						return true;
					}
				}
					break;
				case FieldRayCaster.HarvesterType.Potato:
				{
					if (productType == ProductType.Potato)
					{
						return true;
					}
				}
					break;
				case FieldRayCaster.HarvesterType.Beetroot:
				{
					if (productType == ProductType.Beetroot)
					{
						return true;
					}
				}
					break;
				case FieldRayCaster.HarvesterType.Fruit:
				{
					if (productType == ProductType.FruitBox)
					{
						return true;
					}
				}
					break;
				case FieldRayCaster.HarvesterType.RedGrapes:
				{
					if (productType == ProductType.RedGrapesBox)
					{
						return true;
					}
				}
					break;
				case FieldRayCaster.HarvesterType.GreenGrapes:
				{
					if (productType == ProductType.GreenGrapesBox)
					{
						return true;
					}
				}
					break;
				case FieldRayCaster.HarvesterType.Silos:
				{
					if (productType == ProductType.Silos)
					{
						return true;
					}
				}
					break;
				case FieldRayCaster.HarvesterType.Bale:
				{
					if (productType == ProductType.Bale)
					{
						return true;
					}
				}
					break;
			}
			return false;
		}

		/// <summary>
		/// Reverse of IsEquelsHarvesterTypeAndProductType for single products; CrushedMass and any
		/// unlisted product give HarvesterType.None.
		/// </summary>
		public static FieldRayCaster.HarvesterType GetHarvesterTypeByProductType(ProductType productType)
		{
			switch (productType)
			{
				case ProductType.Wheat:
					return FieldRayCaster.HarvesterType.Wheet;
				case ProductType.Sunflower:
					return FieldRayCaster.HarvesterType.Sunflower;
				case ProductType.Corn:
					return FieldRayCaster.HarvesterType.Corn;
				case ProductType.Potato:
					return FieldRayCaster.HarvesterType.Potato;
				case ProductType.Beetroot:
					return FieldRayCaster.HarvesterType.Beetroot;
				case ProductType.FruitBox:
					return FieldRayCaster.HarvesterType.Fruit;
				case ProductType.RedGrapesBox:
					return FieldRayCaster.HarvesterType.RedGrapes;
				case ProductType.GreenGrapesBox:
					return FieldRayCaster.HarvesterType.GreenGrapes;
				case ProductType.Silos:
					return FieldRayCaster.HarvesterType.Silos;
				case ProductType.Bale:
					return FieldRayCaster.HarvesterType.Bale;
			}
			return FieldRayCaster.HarvesterType.None;
		}

		/// <summary>
		/// Once a second, calls ActionsToDo on every cell; the loop ends for good once the
		/// component is disabled and does not restart when it is enabled again.
		/// </summary>
		private IEnumerator cr_DoFieldActions()
		{
			WaitForSeconds delay = new WaitForSeconds(1);
			while (this.enabled)
			{
				yield return delay;
				for (int i = 0; i < fieldCell.Count; i++)
				{
					fieldCell[i].ActionsToDo();
				}
			}
		}

		/// <summary>
		/// Advances the timer by Time.deltaTime, so it counts real time only if called once per
		/// frame. It reports the remaining seconds and ends the stage once timeToEndStage is
		/// reached.
		/// </summary>
		public void UpdateAcions()
		{
			if (isStageTimerStarted)
			{
				stageTimer += Time.deltaTime;
				if (OnChangeStageTimer != null)
				{
					OnChangeStageTimer(timeToEndStage - stageTimer);
				}

				if (stageTimer >= timeToEndStage) //если достаточно прошло
				{
					EndStageTimer(); //св своить стадию состояния поля
				}
			}
		}

		/// <summary>
		/// Zeroes and saves the timer so a reload does not resume it. If no cells exist yet,
		/// because the timer was loaded in Start before generation, Load first reads the field's
		/// stages so EndStage sees the saved nextStage.
		/// </summary>
		private void EndStageTimer()
		{
			Debug.Log("end stage timer " + this);
			stageTimer = 0;
			isStageTimerStarted = false;
			SaveFieldStageTime();
			if (fieldCell.Count == 0)
			{
				Load();
			}
			EndStage();
		}

		/// <summary>
		/// Number of completed culture cycles, as counted in EndStage.
		/// </summary>
		public int GetUsageCount()
		{
			return usageCount;
		}

		/// <summary>
		/// Turns the tutorial progress messages from ShowPercentsMessage on or off.
		/// </summary>
		public void SetIsNeedShowMessageAtTutorial(bool value)
		{
			isNeedShowMessageAtTutorial = value;
		}
	}
}
