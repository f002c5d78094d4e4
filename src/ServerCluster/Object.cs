/*
 * Plain data types for entities and the typed relations between them. An entity is a kind plus a
 * Guid. A relation item joins a left and a right entity under a relation type. MetaType pairs a
 * Guid with a name.
 */
using System;

namespace PELDEBEX.ServerCluster.Object
{
    public enum EntityType
    {
        User,
        Contact,
        Company,
        Project,
        Category,
        /// <summary>
        /// BusCategory is an alias with the same underlying value as Category, so the two compare
        /// equal and ToString of that value may give either name.
        /// </summary>
        BusCategory = Category
    }

    public enum EntityRelationType
    {
        Link,
        Member
    }

    public class Entity
    {
        public Entity(EntityType entityType, Guid id)
        {
            EntityType = entityType;
            Id = id;
        }

        public EntityType EntityType { get; }
        public Guid Id { get; }
    }

    public class EntityRelationItem
    {
        public EntityRelationItem(EntityType leftType, Guid leftId, EntityType rightType, Guid rightId, EntityRelationType type)
        {
            LeftType = leftType;
            LeftId = leftId;
            RightType = rightType;
            RightId = rightId;
            Type = type;
        }

        public EntityType LeftType { get; }
        public Guid LeftId { get; }
        public EntityType RightType { get; }
        public Guid RightId { get; }
        public EntityRelationType Type { get; }

        /// <summary>
        /// Two items are equal only when all five fields match, so a relation and its reverse
        /// (sides swapped) are different items.
        /// </summary>
        public override bool Equals(object obj) => obj is EntityRelationItem other && LeftType == other.LeftType &&
            LeftId == other.LeftId && RightType == other.RightType && RightId == other.RightId && Type == other.Type;

        /// <summary>
        /// Only the two ids feed the hash, and XOR makes it symmetric: a relation and its reverse
        /// share a hash but still compare unequal.
        /// </summary>
        public override int GetHashCode() => LeftId.GetHashCode() ^ RightId.GetHashCode();
    }

    public class MetaType
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
