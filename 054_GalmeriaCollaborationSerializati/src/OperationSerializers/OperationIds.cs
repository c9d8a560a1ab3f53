namespace Galmeria.Collaboration.Serialization.OperationSerializers
{
    /// <summary>
    /// Each byte tags one operation kind in the stream. Changing or reusing a number breaks reading
    /// of data that was already written. The codes 7 and 8 are not assigned here. New kinds must
    /// take an unused number.
    /// </summary>
    internal static class OperationIds
    {
        /// <summary>
        /// Reset value (remove value).
        /// </summary>
        internal const byte ClearInstanceValue = 1;

        /// <summary>
        /// Set a value for an instance field.
        /// </summary>
        internal const byte SetInstanceValue = 2;

        /// <summary>
        /// Set a value for a value field of object.
        /// </summary>
        internal const byte SetValue = 3;

        /// <summary>
        /// Set RootObject in model.
        /// </summary>
        internal const byte SetRootObjectInModel = 4;

        /// <summary>
        /// Set a reference object to an object's field.
        /// </summary>
        internal const byte SetReferenceId = 5;

        /// <summary>
        /// Remove object ID (reference) from object's collection.
        /// </summary>
        internal const byte RemoveReferenceIdFromCollection = 6;

        /// <summary>
        /// Creating a new model.
        /// </summary>
        internal const byte NewModel = 9;

        /// <summary>
        /// Creation of a new instance.
        /// </summary>
        internal const byte NewInstance = 10;

        /// <summary>
        /// Insert a references object ID into collection.
        /// </summary>
        internal const byte InsertReferenceIdToCollection = 11;

        /// <summary>
        /// A type definition that determines a field that will further be referred to as "value".
        /// As well as the type of this "value".
        /// Used for void fields.
        /// </summary>
        internal const byte SetInstanceValueOpened = 12;

        /// <summary>
        /// Add a reference id to dictionary.
        /// </summary>
        internal const byte AddReferenceIdToDictionary = 13;

        /// <summary>
        /// Remove a reference id from dictionary.
        /// </summary>
        internal const byte RemoveReferenceIdFromDictionary = 14;
    }
}
