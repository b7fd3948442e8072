/** Wraps a value (a signal's value-type argument) so it can travel as a reference; converts to and from the value **/
public class Ref<T>
{
	public Ref(T value)
	{
		Value = value;
	}

	public T Value { get; }

	public static implicit operator T(Ref<T> reference)
	{
		return reference.Value;
	}

	public static implicit operator Ref<T>(T value)
	{
		return new Ref<T>(value);
	}
}
