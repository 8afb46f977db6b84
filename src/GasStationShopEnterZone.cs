/*
 * Gas station entrance. When the player arrives in the current car, it shows two buttons instead
 * of opening the shop at once: one opens the resource shop through the base entry logic, the other
 * buys a full tank of gasoline. On foot, the shop opens directly. Leaving the zone hides both
 * buttons. The ScreenControl screen is looked up once and cached.
 */
using Farming;
using UnityEngine;

public class GasStationShopEnterZone : ResoursesShopEnterZone
{
    protected override void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            PlayerController pc = MainController.instance.GetController<PlayerController>();
            if (pc.currentCar != null)
            {
                // A Player-tagged collider that belongs to any other vehicle does nothing here.
                if (other.GetComponentInParent<Vehicle>() == pc.currentCar)
                {
                    sc.ShowToInventoryButton();
                    sc.ShowRefillFuelButton();
                    SelectImportantCar selectCar = sc.GetComponent<SelectImportantCar>();
                    // Assigning null first drops handlers from an earlier visit, so each click
                    // runs only one handler.
                    selectCar.onToInventoryClick = null;
                    selectCar.onToInventoryClick += () =>
                    {
                        // Runs the deferred shop entry with the collider captured at the original
                        // trigger event.
                        base.OnTriggerEnter(other);
                        sc.HideToInventoryButton();
                        sc.HideRefillFuelButton();
                    };
                    selectCar.onRefillClick = null;
                    selectCar.onRefillClick += () =>
                    {
                        BuyFuel(pc.currentCar);
                        sc.HideToInventoryButton();
                        sc.HideRefillFuelButton();
                    };

                }
            }
            else if (other.GetComponentInParent<Player>())
            {
                base.OnTriggerEnter(other);
            }

        }

    }

    private void BuyFuel(Vehicle currentCar)
    {
        Product product = ProductData.instance.GetProductByType(ProductType.Gasoline);
        // Charges the gasoline buy cost, which is 0 in tutorial mode, and fills the tank only when
        // the payment succeeds.
        MainController.instance.GetController<GoldController>().TryBuy(product.GetBuyCost(),
        () =>
        {
            currentCar.GetComponentInChildren<GasTank>().RestoreFullTank();
        },
        () =>
        {

        });
    }

    protected override void OnTriggerExit(Collider other)
    {
        base.OnTriggerExit(other);
        sc.HideToInventoryButton();
        sc.HideRefillFuelButton();
    }

    ScreenControl _sc;
    ScreenControl sc
    {
        get
        {
            if (!_sc)
            {
                _sc = MainController.instance.GetController<GUIController>().FindScreen<ScreenControl>() as ScreenControl;
            }
            return _sc;
        }
    }
}
