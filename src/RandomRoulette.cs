/*
 * Picks a random key with probability proportional to its non-negative weight, using either
 * integer or float weights. Each constructor copies keys and weights into parallel arrays in the
 * dictionary's enumeration order. It rejects negative weights and a total that is not positive.
 * GetRandomItem then adds up the weights in order until the running sum passes a random draw.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomRoulette<T> {

	private bool integers;

	private T[] keys;

	private Dictionary<T, int> integerDictionary;
	private int[] integerValues;
	private int integerSum;
	
	private Dictionary<T, float> floatDictionary;
	private float[] floatValues;
	private float floatSum;
	
	public RandomRoulette(Dictionary<T, int> dictionary) {
		this.integers = true;
		this.integerDictionary = dictionary;
		integerSum = 0;
		
		keys = new T[integerDictionary.Count];
		integerValues = new int[integerDictionary.Count];
		
		int index = 0;
		
		foreach(var pair in integerDictionary) {
			if(pair.Value < 0)
				throw new UnityException("Value for key " + pair.Key + " is below 0. Value: " + pair.Value); 
			
			keys[index] = pair.Key;
			integerValues[index] = pair.Value;
			
			integerSum += pair.Value;
			
			index++;
		}

		if(integerSum <= 0)
			throw new UnityException("Sum of all values is nonpositive. Sum: " + integerSum);
	}
	
	
	public RandomRoulette(Dictionary<T, float> dictionary) {
		this.integers = false;
		this.floatDictionary = dictionary;
		floatSum = 0.0f;

		keys = new T[floatDictionary.Count];
		floatValues = new float[floatDictionary.Count];
		
		int index = 0;

		foreach(var pair in floatDictionary) {
			if(pair.Value < 0.0f)
				throw new UnityException("Value for key " + pair.Key + " is below 0. Value: " + pair.Value);

			keys[index] = pair.Key;
			floatValues[index] = pair.Value;

			floatSum += pair.Value;

			index++;
		}
		
		if(floatSum <= 0.0f)
			throw new UnityException("Sum of all values is nonpositive. Sum: " + floatSum);
	}

	public T GetRandomItem() {
		if(integers)
			return GetRandomFromIntegers();
		else
			return GetRandomFromFloats();
	}
	
	private T GetRandomFromIntegers() {
		// The upper bound is exclusive, so draws run from 0 to sum-1. Example: with A=1 and B=3, a
		// draw of 0 gives A and 1 to 3 give B. Keys with zero weight are never picked.
		int randomInteger = UnityEngine.Random.Range(0, integerSum);
		
		int currentSum = 0;
		
		// The loop bound reads the dictionary's live Count, so the dictionary must not change size
		// after construction.
		for(int i=0; i<integerDictionary.Count; i++) {
			currentSum += integerValues[i];
			
			if(randomInteger < currentSum)
				return keys[i];
		}
		
		return default(T);
	}

	private T GetRandomFromFloats() {
		float randomFloat = UnityEngine.Random.Range(0.0f, floatSum);
		
		float currentSum = 0.0f;
		
		for(int i=0; i<floatDictionary.Count; i++) {			
			currentSum += floatValues[i];
			
			if(randomFloat < currentSum)
				return keys[i];
		}

		// The float range includes its maximum; a draw equal to the total matches no bucket, so it
		// draws again.
		if(randomFloat == floatSum)
			return GetRandomFromFloats();
		
		return default(T);
	}
}
