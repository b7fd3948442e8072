namespace Zendenor
{
	/** An alter: the operator and its value, applied to the property after the alters of lower priority **/
	public class Alter : IAlter
	{
		public AlterProperty Property { get; private set; }
		public int Channel { get; private set; }
		public int Priority { get; private set; }
		public AlterOperator Operator { get; private set; }
		public float Value { get; private set; }

		public Alter(AlterProperty property, int channel, int priority, AlterOperator alterOperator, float value)
		{
			Property = property;
			Channel = channel;
			Priority = priority;
			Operator = alterOperator;
			Value = value;
		}

		public float Apply(float value)
		{
			switch (Operator)
			{
				case AlterOperator.Add: return value + Value;
				case AlterOperator.Minus: return value - Value;
				case AlterOperator.AddPercent: return value * (1f + Value);
				default: return value * (1f - Value);
			}
		}
	}
}
