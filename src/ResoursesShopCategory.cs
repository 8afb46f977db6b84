/// <summary>
/// Six shop categories, Seeds at zero through Food at five.
/// </summary>
public enum ResoursesShopCategory
{
	Seeds,
	BiogasPlants,
	WaterPump,
	GasStation,
	Animals,
	Food
}
