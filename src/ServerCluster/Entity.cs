/*
 * Defines the plain data records exchanged with the server: projects, their status and priority
 * properties, users, categories and parties. It also has the flags that say which side panels a
 * project shows. These types hold data only, apart from default values.
 */
using System;
using System.ComponentModel;
using System.Data.SqlTypes;

namespace PELDEBEX.ServerCluster.Entity
{
    public class Project
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string TicketId { get; set; }
        public Guid TypeId { get; set; }
        public Guid OwnerId { get; set; }
        public Guid Status { get; set; }
        public Guid Priority { get; set; }
        public float PercentComplete { get; set; }
        /// <summary>
        /// Defaults to the smallest value SQL Server's datetime type holds, so an unset date can
        /// still be stored there.
        /// </summary>
        public DateTime StartDate { get; set; } = SqlDateTime.MinValue.Value;
        public DateTime DueDate { get; set; } = SqlDateTime.MinValue.Value;
        public string Comment { get; set; }
        public bool AllowEditStatus { get; set; }
        public bool AllowEditPercentComplete { get; set; }
        public bool AllowEditAll { get; set; }
        public ItemPanel AllowItemPanels { get; set; }
    }

    public enum ProjectPropertyType
    {
        ProjectStatus,
        ProjectPriority
    }

    public class ProjectProperty
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public ProjectPropertyType PropertyType { get; set; }
        public int IconIndex { get; set; }
        public int Complete { get; set; }
    }

    /// <summary>
    /// Each value is its own bit, so panels combine: Notes | Checklist is 5, and None means no
    /// panel.
    /// </summary>
    [Flags]
    public enum ItemPanel
    {
        None = 0,
        [Description("Notes")] Notes = 1,
        [Description("Attachments")] Attachments = 2,
        [Description("Checklist")] Checklist = 4,
        [Description("Dependencies")] ItemDependency = 8,
        [Description("Skills")] Skill = 16,
        [Description("Reviewers")] Reviewer = 32,
        [Description("Criteria")] Criteria = 64,
        [Description("Related projects")] RelatedProject = 128
    }

    public class User
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public Guid ContactId { get; set; }
    }

    public class Category
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Guid.Empty marks the root, which CategoryDB leaves out of its list and its paths.
        /// </summary>
        public Guid ParentId { get; set; }
    }

    /// <summary>A company or a contact: the parents and members of projects.</summary>
    public class Party
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Carried into EntityItem.IfSystem by CommonDB.
        /// </summary>
        public bool IsSystem { get; set; }
    }
}
