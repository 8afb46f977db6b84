using System;
using UnityEngine;

// накапливает мощности для производства
public class ProductIncrementer : MonoBehaviour
{
    /// <summary>
    /// какую руду будем нарабатывать
    /// </summary>
    public ProductType workType;
    /// <summary>
    /// через какое время это накажется
    /// </summary>
    public float timeToMoveProduct;
    /// <summary>
    /// это +x или -x руды, которая будет накапливаться
    /// </summary>
    public float moveProductAmount;
    /// <summary>
    /// внутреннее представление склада, который создает руду
    /// </summary>
    private ItemStorage _storage;
    /// <summary>
    /// сколько наработано
    /// </summary>
    public float summaryMoveProductAmount;
    /// <summary>
    /// когда мы передвинулись, то этот метод сообщит об этом
    /// </summary>
    public Action OnMove;
    private bool isNeedAddToSummary;
    /// <summary>
    /// таймер для визуалищации процесса
    /// </summary>
    private int timer;

    private ItemStorage storage
    {
        get
        {
            if (_storage == null)
            {
                _storage = GetComponent<ItemStorage>();
            }
            return _storage;
        }
    }

    /// <summary>
    /// можно ли добавить предмет в склад/корзину
    /// сначала пробуем положить в текущий слот, иначе новый слот добавляем
    /// </summary>
    /// <returns></returns>
    private bool GetPossibleToInrement()
    {
        //в складе есть ячейки или в ячейки можно добавить
        if (storage.GetProductCount() < storage.maxProductCount || (storage.GetNotFullProducts() != null && storage.GetNotFullProducts().productType == workType))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// можно ли забрать предмет из склада/корзинки
    /// </summary>
    /// <returns></returns>
    private bool GetPossibleToDecrement()
    {
        //в складе есть предметы и среди них есть искомый
        if (storage.GetProductCount() > 0 && storage.Contains(x => x.productType == workType))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// есть ли какое то действие, которое можно совершить?
    /// </summary>
    /// <returns></returns>
    public bool GetPossibleToMove()
    {
        if (moveProductAmount > 0)
        {
            return GetPossibleToInrement();
        }
        else if (moveProductAmount < 0)
        {
            return GetPossibleToDecrement();
        }
        return false;
    }

    /// <summary>
    /// Перемещалка
    /// </summary>
    void Move()
    {
        storage.AddProduct(workType, moveProductAmount);
        if (OnMove != null)
            OnMove();
        if (isNeedAddToSummary)
        {
            summaryMoveProductAmount += moveProductAmount;
        }
    }

    /// <summary>
    /// вызывается на каждом шаге производства и высчитывает когда нужно вывести руду
    /// </summary>
    /// <param name="isNeedAddToSummary">некоторые объекты могут только частично пополняться на единицу</param>
    public void Tick(bool isNeedAddToSummary = true)
    {
        this.isNeedAddToSummary = isNeedAddToSummary;
        timer++;
        if (timer > timeToMoveProduct)
        {
            timer = 0;
            Move();
        }
    }

    public void Save(string prefKey)
    {
        PlayerPrefs.SetInt(prefKey + "timer", timer);
        PlayerPrefs.SetFloat(prefKey + "summaryMoveProductAmount", summaryMoveProductAmount);
    }

    public void Load(string prefKey)
    {
        timer = PlayerPrefs.GetInt(prefKey + "timer");
        summaryMoveProductAmount = PlayerPrefs.GetFloat(prefKey + "summaryMoveProductAmount");
    }

    public ItemStorage GetStorage()
    {
        return storage;
    }

}
