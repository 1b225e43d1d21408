// Equipment slots; the names are matched as strings by the shop and item tab.
public enum ItemType {
	weapon,
	armor,
	helmet,
	pants,
	shield,
	shoes,
	gloves
}
