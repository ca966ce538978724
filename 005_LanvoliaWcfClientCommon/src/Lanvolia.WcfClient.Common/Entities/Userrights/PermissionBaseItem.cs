using System;
using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Entities.Userrights
{
    ///<summary>
    /// Base wrapper for permission entries.
    ///</summary>
    public class PermissionBaseItem : IBaseItem
    {
        
        
        ///<summary>
        /// The wrapped permission function.
        ///</summary>
        public Enum Function
        {
            get
            {
                // Subclasses hide Function with a typed property. Through a base reference this
                // getter recovers that value as a boxed Enum.
                // NodePermissionEntryForQuickAdministration matches the first check, and any other
                // subclass yields null.
                if (this is NodePermissionEntry)
                    return ((NodePermissionEntry)this).Function;
                
                if (this is GlobalPermissionEntry)
                    return ((GlobalPermissionEntry)this).Function;

                if (this is ManufacturerPermissionEntry)
                    return ((ManufacturerPermissionEntry)this).Function;

                return null;
            }
        }
        #region IIdentity Members

        ///<summary>
        /// Node permission id.
        ///</summary>
        public int? Id { get; set; }

        #endregion

        #region IBaseItem Members

        /// <summary>
        /// Key of the manufacturer or group icon.
        /// </summary>
        public string ImageKey
        {
            get
            {
                // Null when ManufacturerOrGroup is unset. NodeImageKey returns the same value.
                return ManufacturerOrGroup?.ImageKey;
            }
        }

        ///<summary>
        /// Date the node was created.
        ///</summary>
        public DateTime DateCreated { get; set; }

        ///<summary>
        /// Name of the user who created the node.
        ///</summary>
        public string UserNameCreated { get; set; }
        #endregion

        ///<summary>
        /// Defines the indentation level.
        ///</summary>
        public LevelIndicator Indicator { get; set; }

        ///<summary>
        /// Defines if it was inherited from a parent manufacturer or group.
        ///</summary>
        public bool IsInherited { get; set; }

        ///<summary>
        /// Manufacturer or manufacturer group.
        ///</summary>
        public IBaseItem ManufacturerOrGroup { get; set; }

        ///<summary>
        /// Permissions for node.
        ///</summary>
        public int? NodeId
        {
            get
            {
                // Despite its name, this returns the id of ManufacturerOrGroup, or null when that
                // is unset.
                return ManufacturerOrGroup?.Id;
            }
        }

        ///<summary>
        /// Image key for the node.
        ///</summary>
        public string NodeImageKey
        {
            get
            {
                return ManufacturerOrGroup?.ImageKey;
            }
        }

        ///<summary>
        /// Node name.
        ///</summary>
        public string NodeText
        {
            get
            {
                return ManufacturerOrGroup != null ? ManufacturerOrGroup.Text : string.Empty;
            }
        }

        ///<summary>
        /// Gets the permission type as string.
        ///</summary>
        public string PermissionType
        {
            get
            {
                // Runtime class name, e.g. "NodePermissionEntry", so a renamed subclass changes
                // this value.
                return GetType().Name;
            }
        }
        
        #region IBaseItem Members

        /// <summary>
        /// Concatenates a string containing the ImageKey and the Id.
        /// </summary>
        public string Text
        {
            get
            {
                // Null parts concatenate as empty, e.g. key "ManufacturerGroup" with Id 7 gives
                // "ManufacturerGroup7", and both null gives "".
                return ImageKey + Id;
            }
        }

        #endregion

        ///<summary>
        /// User or group.
        ///</summary>
        public IBaseItem UserOrGroup { get; set; }

        ///<summary>
        /// Permissions for User or UserGroup.
        ///</summary>
        public int? UserOrGroupId
        {
            get
            {
                return UserOrGroup?.Id;
            }
        }

        ///<summary>
        /// Image key for user or user group.
        ///</summary>
        public string UserOrGroupImageKey
        {
            get
            {
                // Unlike UserOrGroupId, this and UserOrGroupText require UserOrGroup to be set;
                // otherwise they throw NullReferenceException.
                return UserOrGroup.ImageKey;
            }
        }

        ///<summary>
        /// User or user group name.
        ///</summary>
        public string UserOrGroupText
        {
            get
            {
                return UserOrGroup.Text;
            }
        }

    }
}
