namespace Zendenor
{
	/** How an alter changes the value of its property: by an amount or by a fraction of the value **/
	public enum AlterOperator
	{
		Add,
		Minus,
		AddPercent,
		RemovePercent
	}
}
