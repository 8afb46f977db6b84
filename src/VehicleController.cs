/*
 * Moves a vehicle's animated parts every frame: moving parts, pistons, fixed-direction parts,
 * blades, crane parts and ping-pong parts. In manual mode each part reads its own joystick input.
 * Otherwise, while virtualInputValue is nonzero, that value is passed to the parts that accept
 * one; SomeOwner sets it to 1, -1 or 0 when an attachment is switched. Static dictionaries hold
 * named conditions shared by all vehicles, and MovingPartInSpace checks them before it moves.
 * Helpers start, stop or find blades by name and copy dictionaries.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System;
using System.Collections.Generic;
using Farming;
using CnControls;

/// <summary>
/// This scripts make control moving parts on car in code
/// </summary>
public class VehicleController : MonoBehaviour
{

    /// <summary>
    /// When isManual is true, Update reads joystick input and ignores virtualInputValue.
    /// </summary>
    [Header("Global settings")]
    public bool isManual;

    [Header("Joi Settings")]
    public bool isLeftJoiAxisHorizontal;
    public bool isLeftJoiAxisVertical;
    public bool isRightJoiAxisHorizontal;
    public bool isRightJoiAxisVertical;

    /// <summary>
    /// Set from outside. At exactly 0 no part is updated in automatic mode; for crane parts, values
    /// past 0.7 or -0.7 move them toward maxPos or minPos.
    /// </summary>
    [Header("Auto controll settings")]
    public float virtualInputValue;


    //** This dictinary need to check some conditions of moving parts
    //** You can add condition to moving part, and it's condition 
    //** will ON! if your part is not need check a condition
    public static Dictionary<string, bool> conditions = new Dictionary<string, bool>();
    
    /// <summary>
    /// Static, so every instance shares it, as with conditions.
    /// </summary>
    public static Dictionary<string, bool> movingPartStates = new Dictionary<string, bool>();

    /// <summary>
    /// parts should not be empty; Start logs an error but carries on.
    /// </summary>
    [Header("Other Settings")]
    public List<MovingPart> parts;
    public List<Piston> pistons;
    public List<PartAlwaysLookOneDirection> oneDirectionParts;
    // ** Blades are a special part because it's can start or stop movements
    public List<RotatingPart> blades;
    // ** It's parts of crane
    public List<MovingPartInSpace> movingParts;
    // ** It's parts of crane
    public List<PinpongMovingPart> pinpongMovingParts;


    public Transform hookedTreePosition;
    /// <summary>
    /// Each event starts with an empty delegate, so it can be raised without a null check even when
    /// nothing is subscribed.
    /// </summary>
    public static Action<string, Transform> OnAngleMin = delegate { };
    public static Action<string, Transform> OnAngleMax = delegate { };
    public static Action<string, Transform> OnPositionMin = delegate { };
    public static Action<string, Transform> OnPositionMax = delegate { };

    /// <summary>
    /// Before the first Update, moving parts get one update and pistons and ping-pong parts run
    /// Init.
    /// </summary>
    void Start()
    {
        if (parts.Count == 0)
        {
            Debug.LogError("You fogot set up Moving parts!!");
        }

        //** Update parts
        foreach (MovingPart part in parts)
        {
            part.UpdatePart();
        }

        if (pistons.Count != 0)
        {
            foreach (Piston part in pistons)
            {
                part.Init();
            }
        }

        if(pinpongMovingParts.Count !=0)
        {
            foreach (PinpongMovingPart part in pinpongMovingParts)
            {
                part.Init();
            }
        }
    }

    //** Update input and apply changes to the parts if we are working with Joy
    void Update()
    {
        // Manual input wins; virtual input is used only when isManual is false.
        if (isManual)
        {
            Input();
        }
        else if (virtualInputValue != 0)
        {
            AutoUpdate();
        }
    }

    void OnEnable()
    {
        Subscribe();
    }

    void OnDisable()
    {
        Unsubscribe();
    }

    void Subscribe()
    {
    }

    void Unsubscribe()
    {
    }

    /// <summary>
    /// Each part polls its own joystick axis, in the order moving parts, pistons, fixed-direction
    /// parts, blades, crane parts and then ping-pong parts.
    /// </summary>
    void Input()
    {
        //** Update parts
        foreach (MovingPart part in parts)
        {
            part.UpdatePart();
        }
        if (pistons.Count != 0)
        {
            foreach (Piston part in pistons)
            {
                part.UpdatePiston();
            }
        }
        if (oneDirectionParts.Count != 0)
        {
            foreach (PartAlwaysLookOneDirection part in oneDirectionParts)
            {
                part.UpdatePart();
            }
        }

        if (blades.Count != 0)
        {
            foreach (RotatingPart part in blades)
            {
                part.UpdateBlade();
            }
        }

        if (movingParts.Count != 0)
        {
            foreach (MovingPartInSpace part in movingParts)
            {
                part.UpdatePart();
            }
        }
        if (pinpongMovingParts.Count != 0)
        {

            foreach (PinpongMovingPart part in pinpongMovingParts)
            {
                part.UpdatePart();
            }
        }
    }

    /// <summary>
    /// Same order as Input, but moving parts, crane parts and ping-pong parts get
    /// virtualInputValue, while pistons, fixed-direction parts and blades update as they do in
    /// manual mode.
    /// </summary>
    void AutoUpdate()
    {
        //** Update parts
        foreach (MovingPart part in parts)
        {
            part.AutoUpdatePart(virtualInputValue);
        }
        if (pistons.Count != 0)
        {
            foreach (Piston part in pistons)
            {
                part.UpdatePiston();
            }
        }
        if (oneDirectionParts.Count != 0)
        {
            foreach (PartAlwaysLookOneDirection part in oneDirectionParts)
            {
                part.UpdatePart();
            }
        }

        if (blades.Count != 0)
        {
            foreach (RotatingPart part in blades)
            {
                part.UpdateBlade();
            }
        }

        if (movingParts.Count != 0)
        {
            foreach (MovingPartInSpace part in movingParts)
            {
                part.AutoUpdatePart(virtualInputValue);
            }
        }

        if (pinpongMovingParts.Count != 0)
        {
            
            foreach (PinpongMovingPart part in pinpongMovingParts)
            {
                part.AutoUpdatePart( virtualInputValue);
            }
        }

    }


    /// <summary>
    /// This method find and turn off rotating part by blade name
    /// </summary>
    /// <param name="bladeName"> blade name string</param>
    public void findAndStopBlade(string bladeName)
    {
        // Only the first blade with a matching name is stopped; later blades with the same name
        // keep running.
        foreach (RotatingPart part in blades)
        {
            if (part.bladeName == bladeName)
            {
                part.TurnOffBlade();
                break;
            }
        }
    }

    /// <summary>
    /// This method find and turn on rotating part by blade name
    /// </summary>
    /// <param name="bladeName"> blade name string</param>
    public void findAndStartBlade(string bladeName)
    {
        // As with stopping, only the first blade with a matching name is started.
        foreach (RotatingPart part in blades)
        {
            if (part.bladeName == bladeName)
            {
                part.TurnOnBlade();
                break;
            }
        }
    }

    /// <summary>
    /// This method will start all rotating part on the car
    /// </summary>
    public void StartAllBlades()
    {
        // SomeOwner calls this when an addon is activated and StopAllBlades when it is
        // deactivated.
        foreach (RotatingPart part in blades)
        {
            part.TurnOnBlade();
        }
    }

    /// <summary>
    /// This method will stop all rotating part on the car
    /// </summary>
    public void StopAllBlades()
    {
        foreach (RotatingPart part in blades)
        {
            part.TurnOffBlade();
        }
    }

     /// <summary>
    /// This method find rotating part and return his parent
    /// </summary>
    /// <param name="bladeName"> blad name string</param>
    public Transform findBladeParent(string bladeName)
    {
        // A matching blade without a parent is skipped, so a later blade with the same name and a
        // parent can be returned; the result is null if none qualifies.
        foreach (RotatingPart part in blades)
        {
            if (part.bladeName == bladeName && part.bladeParent)
            {
                return part.bladeParent;
            }
        }

        return null;
    }


    #region Dictionary clone methods
    // from http://msdn.microsoft.com/en-us/library/bb291978.aspx
    public static Dictionary<TKey, TValue> CloneDictionaryCloningValues<TKey, TValue>(Dictionary<TKey, TValue> original) where TValue : ICloneable
    {
        // The copy reuses the original's size and comparer, so keys look up the same way, for
        // example under a case-insensitive comparer.
        Dictionary<TKey, TValue> ret = new Dictionary<TKey, TValue>(original.Count, original.Comparer);
        foreach (KeyValuePair<TKey, TValue> entry in original)
        {
            // Each value is cloned through ICloneable, so the copy does not share value objects
            // with the original.
            ret.Add(entry.Key, (TValue)entry.Value.Clone());
        }
        return ret;
    }

    /// <summary>
    /// bool is a value type, so copying each entry already makes the new dictionary independent.
    /// </summary>
    public static Dictionary<string, bool> CloneDictionaryCloningValues(Dictionary<string, bool> original)
    {
        Dictionary<string, bool> ret = new Dictionary<string, bool>(original.Count, original.Comparer);
        foreach (KeyValuePair<string, bool> entry in original)
        {
            ret.Add(entry.Key, entry.Value);
        }
        return ret;
    }
    #endregion
}

/// <summary>
/// One crane part that slides along a single local axis between minPos and maxPos. It is moved by
/// named joystick input or by a passed value, and only while its condition holds.
/// </summary>
[System.Serializable]
public class MovingPartInSpace
{
    [Header("Condition")]
    public Condition condition;
    [Header("Settings")]
    public string name;
    public Transform part;
    public Vector3 minPos;
    public Vector3 maxPos;
    public float speed;
    public enum Axis
    {
        xAxis,
        yAxis,
        zAxis
    }
    /// <summary>
    /// Only this axis of minPos and maxPos is used; the part's other coordinates are never changed.
    /// </summary>
    public Axis moveBy;
    /// <summary>
    /// An empty axis name turns off joystick polling in UpdatePart.
    /// </summary>
    [Header("Input options")]
    public string InputAxesName;
    /// <summary>
    /// Scratch vector reused by FixPosition.
    /// </summary>
    Vector3 temp = new Vector3();
    float axisValue;

    /// <summary>
    /// Simply move any part
    /// </summary>
    /// <param name="virtualInputValue"></param>
    public void AutoUpdatePart(float virtualInputValue)
    {

        // Read as: the named condition exists in VehicleController.conditions with the required
        // state, or no condition is set, or its name is empty. A named condition missing from the
        // dictionary blocks movement.
        if (condition != null && VehicleController.conditions.ContainsKey(condition.condition) && VehicleController.conditions[condition.condition] == condition.state || condition == null || condition.condition == String.Empty)
        {
            //** Get Axis if we try to use in Input method
            axisValue = virtualInputValue;
            
            // Dead zone: values from -0.7 to 0.7 do nothing, so virtual 1 or -1 moves the part
            // while 0 or slight stick drift does not.
            if (axisValue > 0.7f || axisValue < -0.7f)
            {
                if (axisValue < 0)
                {
                    // Scaled by frame time, so with speed 2 and a 0.02 s frame the part moves 0.04
                    // units.
                    var speed = this.speed * Time.deltaTime;
                    switch (moveBy)
                    {
                        case Axis.xAxis:
                            part.transform.localPosition = new Vector3(part.transform.localPosition.x - speed, part.transform.localPosition.y, part.transform.localPosition.z);
                            break;
                        case Axis.yAxis:
                            part.transform.localPosition = new Vector3(part.transform.localPosition.x, part.transform.localPosition.y - speed, part.transform.localPosition.z);
                
                            break;
                        case Axis.zAxis:
                            part.transform.localPosition = new Vector3(part.transform.localPosition.x, part.transform.localPosition.y, part.transform.localPosition.z - speed);
                            break;
                        default:
                            break;
                    }
                    // Move first, then clamp, so a step past a limit is pulled back to the bound
                    // in the same frame.
                    FixPosition(part.transform.localPosition, minPos, maxPos, moveBy, part.transform);

                }
                else if (axisValue > 0)
                {

                    var speed = this.speed * Time.deltaTime;
                    switch (moveBy)
                    {
                        case Axis.xAxis:
                            part.transform.localPosition = new Vector3(part.transform.localPosition.x + speed, part.transform.localPosition.y, part.transform.localPosition.z);
                            break;
                        case Axis.yAxis:
                            part.transform.localPosition = new Vector3(part.transform.localPosition.x, part.transform.localPosition.y + speed, part.transform.localPosition.z);
                            break;
                        case Axis.zAxis:
                            part.transform.localPosition = new Vector3(part.transform.localPosition.x, part.transform.localPosition.y, part.transform.localPosition.z + speed);
                            break;
                        default:
                            break;
                    }

                    FixPosition(part.transform.localPosition, minPos, maxPos, moveBy, part.transform);
                }

            }
        }
    }

    /// <summary>
    /// Take input and apply it to the part
    /// </summary>
    public void UpdatePart()
    {

        // Without an axis name the part can only be moved through AutoUpdatePart.
        if (InputAxesName == String.Empty)
        {
            return;
        }

        // Joystick values go through the same condition check, dead zone and clamping as virtual
        // input.
        AutoUpdatePart(CnInputManager.GetAxis(InputAxesName));
    }

    /// <summary>
    /// This method fix position if distanse have bigest values
    /// </summary>
    /// <param name="currentPos">current position</param>
    /// <param name="minPos">Min position</param>
    /// <param name="maxPos">Max position</param>
    /// <param name="axis">By what axe we change position</param>
    /// <param name="part">what part we change</param>
    void FixPosition(Vector3 currentPos, Vector3 minPos, Vector3 maxPos, Axis axis, Transform part)
    {

        // Copying the current position lets the two unchanged coordinates be written back as they
        // are.
        temp.x = currentPos.x;
        temp.y = currentPos.y;
        temp.z = currentPos.z;

        // The transform is written only when the chosen coordinate is out of range. For example,
        // with minPos.x 0, maxPos.x 2 and a current x of 2.03, x becomes 2.
        switch (axis)
        {
            case Axis.xAxis:
                if (currentPos.x < minPos.x)
                {
                    temp.x = minPos.x;

                    part.localPosition = temp;
                }
                if (currentPos.x > maxPos.x)
                {
                    temp.x = maxPos.x;

                    part.localPosition = temp;
                }
                break;
            case Axis.yAxis:
                if (currentPos.y < minPos.y)
                {
                    temp.y = minPos.y;

                    part.localPosition = temp;
                }
                if (currentPos.y > maxPos.y)
                {
                    temp.y = maxPos.y;

                    part.localPosition = temp;
                }
                break;
            case Axis.zAxis:
                if (currentPos.z < minPos.z)
                {
                    temp.z = minPos.z;

                    part.localPosition = temp;
                }
                if (currentPos.z > maxPos.z)
                {
                    temp.z = maxPos.z;

                    part.localPosition = temp;
                }
                break;
            default:
                break;
        }
    }
}

/// <summary>
/// A named requirement checked against VehicleController.conditions; state is the value that entry
/// must have.
/// </summary>
[System.Serializable]
public class Condition
{
    public string condition;
    public bool state;
}
