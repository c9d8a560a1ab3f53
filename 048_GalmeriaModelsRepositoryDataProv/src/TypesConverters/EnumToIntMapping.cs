/*
 * Builds a two-way lookup between an enum's constants and the integer ids in each constant's
 * DataEnumConstantNameAttribute. EnumValues maps id to constant, and IntValues maps constant to
 * id.
 */
using Galmeria.DataEnum;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    public sealed class EnumToIntMapping<TEnumType>
        where TEnumType : Enum
    {
        #region Public Fields
        public IReadOnlyDictionary<int, TEnumType> EnumValues => _enumValues;

        public IReadOnlyDictionary<TEnumType, int> IntValues => _intValues;
        #endregion


        #region Public Constructors
        public EnumToIntMapping()
        {
            // For example, a constant tagged with Id 3 adds 3 to the constant in one map and the
            // constant to 3 in the other. A missing attribute throws at the guard, and a repeated
            // Id or constant throws from Dictionary.Add.
            foreach (TEnumType constant in Enum.GetValues(typeof(TEnumType)).Cast<TEnumType>())
            {
                MemberInfo memberInfo = typeof(TEnumType)
                    .GetMember(constant.ToString())
                    .Single(m => m.MemberType == MemberTypes.Field);

                Guard.ThrowIf.Argument.IsNull(memberInfo, nameof(memberInfo));


                DataEnumConstantNameAttribute? dataEnumConstantNameAttribute =
                    memberInfo.GetCustomAttribute<DataEnumConstantNameAttribute>();

                Guard.ThrowIf.Argument.IsNull(dataEnumConstantNameAttribute, nameof(dataEnumConstantNameAttribute));


                int value = dataEnumConstantNameAttribute.Id;

                _enumValues.Add(value, constant);
                _intValues.Add(constant, value);
            }
        }
        #endregion


        #region Private Fields
        /// <summary>
        /// These initializers run before the constructor body even though they are declared after
        /// it, so the dictionaries already exist when the loop fills them.
        /// </summary>
        private readonly Dictionary<int, TEnumType> _enumValues = new Dictionary<int, TEnumType>();
        private readonly Dictionary<TEnumType, int> _intValues = new Dictionary<TEnumType, int>();
        #endregion
    }
}
