/*
 * Compares two objects of the same type by reflection and reports which properties differ.
 * DetailedCompare walks the public properties and hands each pair of values to CompareProperty,
 * which decides by type. Simple values are compared with Equals, nested classes go back through
 * DetailedCompare, and List properties are compared either as sequences or item by item through
 * DetailedCompareList. Each reported difference carries only the leaf property name, not a path.
 * GetModelPropertyValueDifferences reduces that detail to distinct names, dropping status and
 * timestamp properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Zaldetor.Web.UI.Commons.Client.Helper
{
    /// <summary>
    /// One reported difference: the property name and its value on each side, with ValA from the
    /// first (new) object and ValB from the second (old) one.
    /// </summary>
    public class ModelPropertyDifferences
    {
        public string? PropertyName { get; set; }
        public object? ValA { get; set; }
        public object? ValB { get; set; }

        //Return the distinct names of the properties whose values differ, ignoring status and timestamp properties
        public static string[] GetModelPropertyValueDifferences<T>(T newData, T oldData)
        {
            try
            {
                // Names can repeat when nested objects share property names; for example, a
                // changed Name on two different child objects yields Name twice.
                var differences = DetailedCompare(newData, oldData).Select(p => p.PropertyName).ToList();
                var differencesList = differences.ToArray();
                // The loop runs over an array copy, so removing from the list does not disturb the
                // iteration. The match is a case-insensitive substring test, so OrderStatusCode is
                // dropped too, and each duplicate is removed by its own pass.
                for (int i = 0; i < differencesList.Length; i++)
                {
                    string? differenceItem = differencesList[i];
                    if (differenceItem.Contains("Status", StringComparison.OrdinalIgnoreCase) ||
                        differenceItem.Contains("CreatedAt", StringComparison.OrdinalIgnoreCase) ||
                        differenceItem.Contains("RecordedAt", StringComparison.OrdinalIgnoreCase) ||
                        differenceItem.Contains("UpdatedAt", StringComparison.OrdinalIgnoreCase) ||
                        differenceItem.Contains("UploadedAt", StringComparison.OrdinalIgnoreCase) )
                    {
                        differences.Remove(differenceItem);
                    }
                }
                differences = differences.Distinct().ToList();
                differencesList = differences.ToArray();
                return differencesList;
            }
            catch (Exception)
            {
            }
            // Any exception during the comparison, such as both arguments being null, ends here
            // with an empty array.
            return new string[] { };
        }

        //Return a List<ModelPropertyDifferences> object with the property name and values that are different, if they are no differences it returns empty list
        public static List<ModelPropertyDifferences> DetailedCompare<T>(T val1, T val2)
        {
            List<ModelPropertyDifferences> differencesList = new List<ModelPropertyDifferences>();
            PropertyInfo[] properties = new PropertyInfo[] {};
            // Properties come from the runtime type of whichever argument is not null, preferring
            // val1. If both are null, val2.GetType() throws, and every caller in this class calls
            // this inside a try.
            if (val1 == null)
            {
                properties = val2.GetType().GetProperties();
            }
            else
            {
                properties = val1.GetType().GetProperties();
            }

            foreach (PropertyInfo properti in properties)
            {
                ModelPropertyDifferences v = new ModelPropertyDifferences();

                if (val1 == null)
                {
                    v = new ModelPropertyDifferences
                    {
                        PropertyName = properti.Name,
                        ValA = null,
                        ValB = properti.GetValue(val2, null)
                    };
                }
                else if (val2 == null)
                {
                    v = new ModelPropertyDifferences
                    {
                        PropertyName = properti.Name,
                        ValA = properti.GetValue(val1, null),
                        ValB = null,
                    };
                }
                else
                {
                    v = new ModelPropertyDifferences
                    {
                        PropertyName = properti.Name,
                        ValA = properti.GetValue(val1, null),
                        ValB = properti.GetValue(val2, null),
                    };
                }

                // A property that is null on both sides is skipped, so two null values never count
                // as a difference.
                if ((v.ValA != null || v.ValB != null))
                {
                    differencesList.AddRange(CompareProperty(v, properti.PropertyType));
                }
            }
            return differencesList;
        }

        //If property is lists
        private static List<ModelPropertyDifferences> DetailedCompareList<T>(T val1, T val2)
        {
            List<ModelPropertyDifferences> differencesList = new List<ModelPropertyDifferences>();

            // If either value is null or not an ICollection, there are no differences, so a list
            // present on only one side reports nothing here.
            if (val1 is ICollection collection1 == false)
            {
                return differencesList;
            }
            if (val2 is ICollection collection2 == false)
            {
                return differencesList;
            }

            List<object?> list1 = collection1.Cast<Object?>().ToList();
            List<object?> list2 = collection2.Cast<Object?>().ToList();
            int iterations = 1;
            // Items are paired by index up to the longer length, with a missing slot counting as
            // null. For example, 3 items against 2 compares the third item with null, and every
            // non-null simple property of that item is reported.
            for (int i = 0; i < Math.Max(list1.Count(), list2.Count()); i++)
            {
                object? item1 = i < list1.Count() ? list1[i] : null;
                object? item2 = i < list2.Count() ? list2[i] : null;
                if (item1 == null && item2 == null)
                {
                    iterations++;
                    continue;
                }
                // The property set comes from the first non-null item and is read from both items.
                // If item2 has a different type, GetValue throws and the catch below skips that
                // property.
                Type itemInObject = (item1 ?? item2)!.GetType();
                PropertyInfo[] itemInObjectProperties1 = itemInObject.GetProperties(BindingFlags.Public | BindingFlags.Instance);
                PropertyInfo[] itemInObjectProperties2 = itemInObject.GetProperties(BindingFlags.Public | BindingFlags.Instance);
                for (int j = 0; j < itemInObjectProperties1.Length; j++)
                {
                    try
                    {
                        if (item1 != null && item2 != null)
                        {
                            ModelPropertyDifferences v = new ModelPropertyDifferences();
                            v = new ModelPropertyDifferences
                            {

                                PropertyName = itemInObjectProperties1[j].Name,
                                ValA = itemInObjectProperties1[j].GetValue(item1),
                                ValB = itemInObjectProperties2[j].GetValue(item2),
                            };

                            if (v.ValA == null && v.ValB == null)
                            {
                                continue;
                            }
                            differencesList.AddRange(CompareProperty(v, itemInObjectProperties1[j].PropertyType));


                        }
                        else if (item1 == null)
                        {
                            ModelPropertyDifferences v = new ModelPropertyDifferences
                            {
                                PropertyName = itemInObjectProperties1[j].Name,
                                ValA = null,
                                ValB = itemInObjectProperties2[j].GetValue(item2),
                            };
                            differencesList.AddRange(CompareProperty(v, itemInObjectProperties2[j].PropertyType));
                        }
                        else
                        {
                            ModelPropertyDifferences v = new ModelPropertyDifferences
                            {
                                PropertyName = itemInObjectProperties1[j].Name,
                                ValA = itemInObjectProperties1[j].GetValue(item1),
                                ValB = null,
                            };
                            differencesList.AddRange(CompareProperty(v, itemInObjectProperties1[j].PropertyType));
                        }
                    }
                    catch (Exception)
                    {

                    }
                }

                iterations++;
            }
            return differencesList;
        }

        /// <summary>
        /// Returns zero or one entries for a simple value, or the nested entries for a class or
        /// list. Types that match no branch, such as other structs or generic types other than
        /// List, report nothing, and an exception returns whatever was gathered so far.
        /// </summary>
        private static List<ModelPropertyDifferences> CompareProperty(ModelPropertyDifferences v, Type propertyType)
        {
            List<ModelPropertyDifferences> results = new List<ModelPropertyDifferences>();
            try
            {
                if (IsPrimitive(propertyType))
                {
                    // Example: ValA 5 and ValB 5 box to equal values, so nothing is added. 5
                    // against 6, null against 6, or 5 against null each add the entry.
                    if (v.ValA == null && v.ValB != null)
                    {
                        results.Add(v);
                    }
                    else if (v.ValA != null && !v.ValA.Equals(v.ValB))
                    {
                        results.Add(v);
                    }
                }
                else if (propertyType.IsClass && !propertyType.IsGenericType && !IsPrimitive(propertyType))
                {
                    results.AddRange(DetailedCompare(v.ValA, v.ValB));
                }
                else if (propertyType.IsGenericType && propertyType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    if (IsPrimitive(propertyType.GetGenericArguments()[0]))
                    {
                        // Both lists must be present, and order matters, so [1,2] against [2,1]
                        // counts as a change. A null list on either side reports nothing.
                        if (v.ValA is IEnumerable itemsA && v.ValB is IEnumerable itemsB && !itemsA.Cast<object?>().SequenceEqual(itemsB.Cast<object?>()))
                        {
                            results.Add(v);
                        }
                        return results;
                    }
                    var listDifferences = DetailedCompareList(v.ValA, v.ValB);
                    if (listDifferences.Count() > 0)
                    {
                        results.AddRange(listDifferences);
                    }
                }
            }
            catch (Exception)
            {

            }
            return results;
        }

        /// <summary>
        /// Treats the listed types, any enum, and a Nullable of either as compared by value; for
        /// example, int? unwraps to int and counts.
        /// </summary>
        private static bool IsPrimitive(Type t)
        {
            Type[] types = new Type[] { typeof(string), typeof(bool), typeof(long), typeof(float), typeof(double), typeof(decimal), typeof(byte), typeof(char), typeof(sbyte), typeof(ushort), typeof(short), typeof(uint), typeof(int), typeof(ulong), typeof(DateTime), typeof(Guid) };

            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsEnum || types.Contains(t);
        }
    }
}
