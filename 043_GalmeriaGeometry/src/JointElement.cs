/*
 * An immutable value that describes a joint product placed in space: two connection points, an
 * angle, a trunk length and the transformation built up by relocation. Relocation moves both
 * connection points and the stored transformation by one matrix, so the element moves as a rigid
 * whole. CanBeUsedFor decides whether the element fits between a given connection and another
 * connection point, and equality compares all six members.
 */
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry;

public readonly struct JointElement : IEquatable<JointElement>
{
   internal JointElement(ModelId productId, Angle angle, TransformationMatrix transformation,
      in ConnectionPointParameters from, in ConnectionPointParameters to, Distance trunkLength)
   {
      // The public constructor delegates here with the identity matrix, so a newly built element
      // starts with no relocation recorded.
      Guard.ThrowIf.Argument.IsNull(transformation);
      Guard.ThrowIf.Argument.IsStructNotInitialized(from.IsInitialized);
      Guard.ThrowIf.Argument.IsStructNotInitialized(to.IsInitialized);

      ProductId = productId;
      Angle = angle;
      Transformation = transformation;
      From = from;
      To = to;
      TrunkLength = trunkLength;
   }

   public JointElement(ModelId productId, Angle angle, in ConnectionPointParameters from, in ConnectionPointParameters to, Distance trunkLength)
      : this(productId, angle, TransformationMatrix.Identity, from, to, trunkLength)
   {
      Guard.ThrowIf.Argument.IsStructNotInitialized(from.IsInitialized);
      Guard.ThrowIf.Argument.IsStructNotInitialized(to.IsInitialized);
   }

   public Angle Angle { get; }

   public ConnectionPointParameters From { get; }

   public ConnectionPointParameters To { get; }

   public TransformationMatrix Transformation { get; }

   public Distance TrunkLength { get; }

   public ModelId ProductId { get; }

   public JointElement RelocateFromSide(TransformationMatrix transformation)
   {
      Guard.ThrowIf.Argument.IsNull(transformation);

      // Multiplying by the inverse of From's matrix first undoes From's current placement, so the
      // given matrix says where From should end up, and the same product moves To and is composed
      // into Transformation.
      TransformationMatrix resultTransformation = transformation * From.Matrix.Inverse();

      return new JointElement(ProductId, Angle, resultTransformation * Transformation, From.Transform(resultTransformation),
         To.Transform(resultTransformation), TrunkLength);
   }

   public JointElement RelocateToSide(TransformationMatrix transformation)
   {
      Guard.ThrowIf.Argument.IsNull(transformation);

      // Works like RelocateFromSide but is anchored on To's matrix.
      TransformationMatrix resultTransformation = transformation * To.Matrix.Inverse();

      return new JointElement(ProductId, Angle, resultTransformation * Transformation, From.Transform(resultTransformation),
         To.Transform(resultTransformation), TrunkLength);
   }

   public bool IsSymmetrical()
   {
      // Only an element with angle Pi and zero trunk length, both within epsilon, can be
      // symmetrical, and then its points must also mirror each other.
      if (!Angle.Equals(Angle.Pi, Angle.Epsilon) || !TrunkLength.Equals(Distance.Zero, Distance.Epsilon))
      {
         return false;
      }

      return ConnectionPointsHelper.ArePointsMirrored(From, To);
   }

   public bool CanBeUsedFor<T>(ConnectionForJointElement connectionForJointElement, T connectionWithFreeTransformation,
      bool canIncutSymmetricalJointElement = false)
      where T : IConnectionPoint
   {
      Guard.ThrowIf.Argument.IsNull(connectionForJointElement);
      Guard.ThrowIf.Argument.IsNull(connectionWithFreeTransformation);

      if (!From.GeometryEquals(connectionForJointElement.ConnectionPoint) || !To.GeometryEquals(connectionWithFreeTransformation))
      {
         return false;
      }

      var trunkLength = TrunkLength;

      // For a symmetrical element that may be incut, the real distance between the From and To
      // positions replaces the stored zero trunk length.
      if (canIncutSymmetricalJointElement && IsSymmetrical())
      {
         trunkLength = From.Position.DistanceTo(To.Position);
      }

      // A zero length fits only a connection that is not an incut point, while a non-zero length
      // needs an incut point and must be shorter than the connection's movable trace length.
      if (trunkLength.Equals(Distance.Zero, Distance.Epsilon))
      {
         return !connectionForJointElement.IsIncutPoint();
      }

      return connectionForJointElement.IsIncutPoint() && trunkLength.LessThan(connectionForJointElement.MovableTraceLength, Distance.Epsilon);
   }

   public bool Equals(JointElement other)
   {
      // All members are compared exactly, without the epsilon tolerances used elsewhere, and
      // GetHashCode combines the same six so equal values hash alike.
      bool angleEquals = Angle.Equals(other.Angle);
      bool fromEquals = From.Equals(other.From);
      bool toEquals = To.Equals(other.To);
      bool transformationEquals = Transformation.Equals(other.Transformation);
      bool trunkLengthEquals = TrunkLength.Equals(other.TrunkLength);
      bool productIdEquals = ProductId.Equals(other.ProductId);

      return angleEquals && fromEquals && toEquals && transformationEquals && trunkLengthEquals && productIdEquals;
   }

   public override bool Equals(object? obj)
      => obj is JointElement value && Equals(value);

   public override int GetHashCode()
      => HashCode.Combine(Angle, From, To, Transformation, TrunkLength, ProductId);

   public static bool operator ==(JointElement left, JointElement right)
      => left.Equals(right);

   public static bool operator !=(JointElement left, JointElement right)
      => !left.Equals(right);
}
