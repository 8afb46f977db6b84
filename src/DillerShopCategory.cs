/// <summary>
/// Nine DillerShopCategory values, Tractors at zero through Auto at eight.
/// </summary>
public enum DillerShopCategory
{
	Tractors,
	Combines,
	Reapers,
	Seeders,
	Plows,
	WateringEquipment,
	FertilizerEquipment,
	Trailers,
	Auto
}
