/// <summary>
/// JavaScript-style array helpers: slice, unshift and push, each returning a new array.
/// </summary>
public static class ArrayTools {

	/// <summary>
	/// Elements from index start up to, not including, index end (like JS slice).
	/// </summary>
	public static T[] SubArray<T>(T[] data, int start, int end){
		T[] result = new T[end - start];
		System.Array.Copy(data, start, result, 0, end - start);
		return result;
	}

	/// <summary>
	/// A copy of arr one longer, with v in front.
	/// </summary>
	public static T[] Push<T>(T[] arr, T v){
		T[] result = new T[arr.Length + 1];
		result[0] = v;
		arr.CopyTo(result, 1);
		return result;
	}

	/// <summary>
	/// A copy of arr one longer, with v at the end.
	/// </summary>
	public static T[] PushLast<T>(T[] arr, T v){
		T[] result = new T[arr.Length + 1];
		arr.CopyTo(result, 0);
		result[arr.Length] = v;
		return result;
	}
}
