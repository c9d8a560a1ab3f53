/*
 * Reads request bodies of one custom media type into a string, branch, commit or transaction, or
 * into an IEnumerable sequence of one of those. The whole body is buffered in memory, wrapped in a
 * data stream from the factory, and handed to a reader chosen by the target type. A single value
 * must use up the stream exactly, while a sequence keeps reading items until the stream ends.
 * Deserialization failures become model-state errors rather than exceptions.
 */
namespace Galmeria.Collaboration.Server.Formatters;

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Galmeria.Collaboration.Server.Shared;
using Galmeria.Collaboration.Serialization;
using Galmeria.Collaboration.VCS;
using Galmeria.DataStream;
using Microsoft.AspNetCore.Mvc.Formatters;
using Guard;

public sealed class DataStreamInputFormatter: InputFormatter
{
   private readonly IConcurrentBinaryDataStreamFactory _dataStreamFactory;
   /// <summary>
   /// Maps a target type to a reader for exactly one value.
   /// </summary>
   private readonly IReadOnlyDictionary<Type, Func<IDataStream, object>> _readers;
   /// <summary>
   /// Maps an element type to a reader for a whole sequence. Its keys must match _readers, because
   /// CanReadType checks element types against _readers while reading looks them up here.
   /// </summary>
   private readonly IReadOnlyDictionary<Type, Func<IDataStream, object>> _listReaders;

   public DataStreamInputFormatter(
      IConcurrentBinaryDataStreamFactory dataStreamFactory,
      IBranchesSerializer branchesSerializer,
      ICommitsSerializer commitsSerializer,
      ITransactionsSerializer transactionsSerializer)
   {
      Guard.ThrowIf.Argument.IsNull(dataStreamFactory, nameof(dataStreamFactory));
      Guard.ThrowIf.Argument.IsNull(branchesSerializer, nameof(branchesSerializer));
      Guard.ThrowIf.Argument.IsNull(commitsSerializer, nameof(commitsSerializer));
      Guard.ThrowIf.Argument.IsNull(transactionsSerializer, nameof(transactionsSerializer));

      _dataStreamFactory = dataStreamFactory;

      // The base class's content-type check offers only bodies with this media type to the
      // formatter.
      SupportedMediaTypes.Add("application/cwdatastream");

      // The serializers are captured by these lambdas, so every request is deserialized with the
      // instances given to this constructor.
      _readers = new Dictionary<Type, Func<IDataStream, object>>
      {
         { typeof(string),      stream => stream.DeserializeString() },
         { typeof(Branch),      stream => branchesSerializer.Deserialize(stream) },
         { typeof(Commit),      stream => commitsSerializer.Deserialize(stream) },
         { typeof(Transaction), stream => transactionsSerializer.Deserialize(stream) }
      };

      _listReaders = new Dictionary<Type, Func<IDataStream, object>>
      {
         { typeof(string),      stream => DeserializeList(s => s.DeserializeString(), stream) },
         { typeof(Branch),      stream => DeserializeList(branchesSerializer.Deserialize, stream) },
         { typeof(Commit),      stream => DeserializeList(commitsSerializer.Deserialize, stream) },
         { typeof(Transaction), stream => DeserializeList(transactionsSerializer.Deserialize, stream) }
      };
   }

   protected override bool CanReadType(Type type)
   {
      Guard.ThrowIf.Argument.IsNull(type, nameof(type));

      if(_readers.ContainsKey(type)) return true;
      
      // Example: IEnumerable<Commit> yields Commit, which is a key, so the type is readable.
      // List<Commit> or Commit[] yields null and is rejected, because only IEnumerable<T> itself
      // is matched.
      Type? enumerableType = TryGetEnumerableElementType(type);

      return enumerableType != null && _readers.ContainsKey(enumerableType);
   }

   public override async Task<InputFormatterResult> ReadRequestBodyAsync(InputFormatterContext context)
   {
      Guard.ThrowIf.Argument.IsNull(context, nameof(context));

      Stream? requestBody = context.HttpContext.Request.Body;

      Guard.ThrowIf.Variable.IsNull(requestBody, nameof(requestBody));

      // The body is buffered in full so the data stream has a known Length to compare Position
      // against. The copy is then rewound so reading starts at its first byte.
      MemoryStream memoryStream = new MemoryStream();

      await requestBody.CopyToAsync(memoryStream).ConfigureAwait(false);

      memoryStream.Seek(0, SeekOrigin.Begin);

      using(IDataStream dataStream = _dataStreamFactory.CreateDataStream(memoryStream))
      {
         Type modelType = context.ModelType;

         Type? enumerableType = TryGetEnumerableElementType(modelType);

         Func<IDataStream, object>? reader;

         if(enumerableType != null)
         {
            // An unsupported type throws here, before the try, so it is not turned into a model
            // error.
            if(!_listReaders.TryGetValue(enumerableType, out reader)) throw new NotSupportedException(enumerableType.FullName);
         }
         else if(!_readers.TryGetValue(modelType, out reader)) throw new NotSupportedException(modelType.FullName);

         try
         {
            object model = reader.Invoke(dataStream);

            // A single value must consume every byte. For example, a 10-byte body whose commit
            // reads 8 bytes leaves 2 over and fails.
            if(dataStream.Position != dataStream.Length)
            {
               context.ModelState.TryAddModelError(context.ModelName, "Unexpected data format");

               return InputFormatterResult.Failure();
            }

            return InputFormatterResult.Success(model);
         }
         catch(Exception ex)
         {
            // Any exception from a reader becomes a model error carrying its message, and the
            // result is a failure.
            context.ModelState.TryAddModelError(context.ModelName, ex.Message);

            return InputFormatterResult.Failure();
         }
      }
   }

   /// <summary>
   /// Reads items back to back until Position equals Length, so an empty body gives an empty list.
   /// The returned list satisfies an IEnumerable&lt;T&gt; model type.
   /// </summary>
   private IReadOnlyList<T> DeserializeList<T>(Func<IDataStream, T> atomicDeserializer, IDataStream stream)
   {
      List<T> retVal = new List<T>();

      while(stream.Position != stream.Length)
      {
         retVal.Add(atomicDeserializer.Invoke(stream));
      }

      return retVal;
   }
   
   private Type? TryGetEnumerableElementType(Type type)
   {
      if(type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(IEnumerable<>)))
      {
         return type.GetGenericArguments().First();
      }
      
      return default(Type?);
   }
}
