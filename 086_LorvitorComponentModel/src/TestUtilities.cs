/*
 * Helpers that build test data: random strings of uppercase letters, and arrays filled with one
 * value.
 */
using System;
using System.Linq;
using System.Text;

namespace Lorvitor.ComponentModel {
	public class TestUtilities {

		public static string RandomString(Random r, int size) {
			var builder = new StringBuilder();
			char ch;
			for (var i = 0; i < size; i++) {
				// Floor(26 * [0,1)) gives 0 to 25, and adding 65 maps that range onto 'A' through
				// 'Z'.
				ch = Convert.ToChar(Convert.ToInt32((System.Math.Floor(26 * r.NextDouble()) + 65)));
				builder.Append(ch);
			}
			return builder.ToString();
		}

		public static T[] CreateArray<T>(T value, int length) {
			// For reference types every slot holds the same instance.
			return Enumerable.Range(0, length).Select(_ => value).ToArray();
		}
	}
}
