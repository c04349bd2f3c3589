using System.Collections.Generic;
using UnityEngine;
using System;
using Sirenix.OdinInspector;

public static class ArrayHelper {

    public static T AddArrayElement<T>(ref T[] array) where T: new() {
        return AddArrayElement(ref array, new T());
    }

    /// <summary>
    /// Grows the array by one and puts elToAdd last, so [a,b,c] becomes [a,b,c,elToAdd]. A null
    /// array becomes a one-element array. Every call reallocates and copies.
    /// </summary>
    public static T AddArrayElement<T>(ref T[] array, T elToAdd) {
        if (array == null) {
            array = new T[1];
            array[0] = elToAdd;
            return elToAdd;
        }
        //we have ot make a new array because arrays are fixed length. Treat them like a string and it makes more sense.
        T[] temp = new T[array.Length + 1];
        array.CopyTo(temp, 0);
        temp[array.Length] = elToAdd;
        array = temp;
        return elToAdd;
    }

    public static void DeleteArrayElement<T>(ref T[] array, int index) {
        // An out-of-range index only logs a warning and leaves the array unchanged.
        if (index >= array.Length || index < 0) {
            Debug.LogWarning("invalid index in DeleteArrayElement: " + index);
            return;
        }
        //Arrays are fixed size so we alwas have to make a new array when deleting one element from it
        T[] newArray = new T[array.Length - 1];
        //copy every entry that is not undex index.
        int i = 0;
        for (; i < index; i++) {
            newArray[i] = array[i];
        }
        // Skips the deleted slot and shifts later entries down by one, so deleting index 1 from
        // [a,b,c] gives [a,c].
        for (i = index + 1; i < array.Length; i++) {
            newArray[i - 1] = array[i];
        }
        //actual deletion
        array = newArray;
    }
}
