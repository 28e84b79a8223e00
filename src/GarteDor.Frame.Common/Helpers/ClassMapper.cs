using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace GarteDor.Frame.Common.Helpers.Class
{
    public class ClassMapper
    {
        /// <summary>
        /// Converts a Datarow to the generic class
        /// </summary>
        /// <param name="dataRow">The dataRow</param>
        /// <typeparam name="T">The type of returnvalue</typeparam>
        /// <returns>The instance of T</returns>
		public static T ToClass<T>(DataRow dataRow)
        {
            //we store the properties in an object to save performance
            PropertyInfo[] properties = typeof(T).GetProperties();
            // Columns are matched by property name, and the values are assigned without
            // conversion. A column type that doesn't fit the property makes SetValue throw. DBNull
            // is passed on as null.
            T result = Activator.CreateInstance<T>();

            foreach (var propertyInfo in properties)
            {
                if (dataRow.Table.Columns.Contains(propertyInfo.Name))
                    propertyInfo.SetValue(result, dataRow[propertyInfo.Name] is DBNull ? null : dataRow[propertyInfo.Name], null);
            }
            return result;
        }

        /// <summary>
        /// Converts a Datarow to the generic class
        /// </summary>
        /// <param name="dataRow">The dataRow</param>
        /// <param name="properties">The properties to fill</param>
        /// <typeparam name="T">The type of returnvalue</typeparam>
        /// <returns>The instance of T</returns>
        public static T ToClass<T>(DataRow dataRow, PropertyInfo[] properties)
        {
            // For an enum T, the first column's value is converted to T and the properties are
            // ignored.
            if (typeof(T).IsEnum)
                return (T)Enum.ToObject(typeof(T), dataRow[0]);

            // Unlike the overload above, DBNull columns are skipped, so those properties keep
            // whatever the constructor set.
            T result = Activator.CreateInstance<T>();
            foreach (var propertyInfo in properties)
            {
                if (dataRow.Table.Columns.Contains(propertyInfo.Name) && !(dataRow[propertyInfo.Name] is DBNull))
                    propertyInfo.SetValue(result, dataRow[propertyInfo.Name], null);
            }
            return result;
        }

        /// <summary>
        /// Returns a List of generic class depending on the given Datatable
        /// </summary>
        /// <param name="data">Datatable</param>
        /// <typeparam name="T">The generic returnvalue</typeparam>
        /// <returns>The list of generics</returns>
		public static List<T> ToClassList<T>(DataTable data)
        {
            //we store the properties in an object to save performance
            PropertyInfo[] properties = typeof(T).GetProperties();
            // The property list is read once per table and shared across all rows.
            List<T> result = new List<T>();

            foreach (DataRow row in data.Rows)
                result.Add(ToClass<T>(row, properties));

            return result;
        }

        /// <summary>
        /// Returns an empty DataTable with a column for each given property
        /// </summary>
        /// <param name="properties">The properties</param>
        /// <typeparam name="T">The generic</typeparam>
        public static DataTable ToDataColumn<T>(PropertyInfo[] properties)
        {
            DataTable table = new DataTable();

            foreach (PropertyInfo propertyInfo in properties)
            {
                // A DataColumn cannot be typed Nullable<T>, so for example an int? property gets
                // an int column. Missing values are then held as DBNull.
                DataColumn column = new DataColumn(propertyInfo.Name, Nullable.GetUnderlyingType(propertyInfo.PropertyType) ?? propertyInfo.PropertyType);
                table.Columns.Add(column);
            }

            return table;
        }

        /// <summary>
        /// Returns an empty DataTable with a column for each property of the generic
        /// </summary>
        /// <typeparam name="T">The generic</typeparam>
        public static DataTable ToDataColumn<T>()
        {
            //we store the properties in an object to save performance
            PropertyInfo[] properties = typeof(T).GetProperties();
            return ToDataColumn<T>(properties);
        }

        /// <summary>
        /// Converts a generic list to a datatable
        /// </summary>
        /// <param name="items">The list of generics</param>
        /// <typeparam name="T">the generic</typeparam>
        public static DataTable ToDataTable<T>(List<T> items)
        {
            //we store the properties in an object to save performance
            PropertyInfo[] properties = typeof(T).GetProperties();
            // Columns come from the same properties array, so every property written below has a
            // column.
            DataTable table = ToDataColumn<T>(properties);

            foreach (var item in items)
                table.Rows.Add(ToDataRow<T>(item, table, properties));

            return table;
        }

        /// <summary>
        /// Converts a generic class to a datarow
        /// </summary>
        /// <param name="item">The class</param>
        /// <param name="datatable">The DataTable</param>
        /// <typeparam name="T">The generic</typeparam>
        /// <returns>A Filled Datarow</returns>
		public static DataRow ToDataRow<T>(T item, DataTable datatable)
        {
            // The table needs a column named after every public property of T, or the assignment
            // throws.
            PropertyInfo[] properties = typeof(T).GetProperties();
            return ToDataRow<T>(item, datatable, properties);
        }

        /// <summary>
        /// Converts a generic class to a datarow
        /// </summary>
        /// <param name="item">The class</param>
        /// <param name="datatable">The DataTable</param>
        /// <param name="properties">The properties to copy</param>
        /// <typeparam name="T">The generic</typeparam>
        /// <returns>A Filled Datarow</returns>
		public static DataRow ToDataRow<T>(T item, DataTable datatable, PropertyInfo[] properties)
        {
            // The row is created from the table's schema but not added to it. ToDataTable adds it.
            DataRow dataRow = datatable.NewRow();

            foreach (var propertyInfo in properties)
                dataRow[propertyInfo.Name] = propertyInfo.GetValue(item, null) ?? DBNull.Value;

            return dataRow;
        }
    }
}
