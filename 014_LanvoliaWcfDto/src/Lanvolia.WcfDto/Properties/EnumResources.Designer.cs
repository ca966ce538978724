using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace Lanvolia.WcfDto.Properties
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    internal class EnumResources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal EnumResources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Lanvolia.WcfDto.Properties.EnumResources", typeof(EnumResources).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string ManufacturerRankingEnumLimited
        {
            get { return ResourceManager.GetString("ManufacturerRankingEnumLimited", resourceCulture); }
        }

        internal static string ManufacturerRankingEnumPremium
        {
            get { return ResourceManager.GetString("ManufacturerRankingEnumPremium", resourceCulture); }
        }

        internal static string ManufacturerRankingEnumUndefined
        {
            get { return ResourceManager.GetString("ManufacturerRankingEnumUndefined", resourceCulture); }
        }

        internal static string NodeTypeEnumMfl
        {
            get { return ResourceManager.GetString("NodeTypeEnumMfl", resourceCulture); }
        }

        internal static string NodeTypeEnumMflFolder
        {
            get { return ResourceManager.GetString("NodeTypeEnumMflFolder", resourceCulture); }
        }

        internal static string NodeTypeEnumMflPlant
        {
            get { return ResourceManager.GetString("NodeTypeEnumMflPlant", resourceCulture); }
        }

        internal static string NodeTypeEnumMflRoot
        {
            get { return ResourceManager.GetString("NodeTypeEnumMflRoot", resourceCulture); }
        }

        internal static string NodeTypeEnumOem
        {
            get { return ResourceManager.GetString("NodeTypeEnumOem", resourceCulture); }
        }

        internal static string NodeTypeEnumPoolFolder
        {
            get { return ResourceManager.GetString("NodeTypeEnumPoolFolder", resourceCulture); }
        }

        internal static string NodeTypeEnumPoolRoot
        {
            get { return ResourceManager.GetString("NodeTypeEnumPoolRoot", resourceCulture); }
        }

        internal static string NodeTypeEnumPoolSection
        {
            get { return ResourceManager.GetString("NodeTypeEnumPoolSection", resourceCulture); }
        }

        internal static string NodeTypeEnumProject
        {
            get { return ResourceManager.GetString("NodeTypeEnumProject", resourceCulture); }
        }

        internal static string NodeTypeEnumProjectContract
        {
            get { return ResourceManager.GetString("NodeTypeEnumProjectContract", resourceCulture); }
        }

        internal static string NodeTypeEnumProjectEquNo
        {
            get { return ResourceManager.GetString("NodeTypeEnumProjectEquNo", resourceCulture); }
        }

        internal static string NodeTypeEnumProjectFolder
        {
            get { return ResourceManager.GetString("NodeTypeEnumProjectFolder", resourceCulture); }
        }

        internal static string NodeTypeEnumProjectPlant
        {
            get { return ResourceManager.GetString("NodeTypeEnumProjectPlant", resourceCulture); }
        }

        internal static string NodeTypeEnumProjectRoot
        {
            get { return ResourceManager.GetString("NodeTypeEnumProjectRoot", resourceCulture); }
        }

        internal static string NodeTypeEnumProjectSubSection
        {
            get { return ResourceManager.GetString("NodeTypeEnumProjectSubSection", resourceCulture); }
        }

        internal static string NodeTypeEnumProjectSubsystem
        {
            get { return ResourceManager.GetString("NodeTypeEnumProjectSubsystem", resourceCulture); }
        }

        internal static string NodeTypeEnumRoot
        {
            get { return ResourceManager.GetString("NodeTypeEnumRoot", resourceCulture); }
        }

        internal static string PartsListTypeEnumComos
        {
            get { return ResourceManager.GetString("PartsListTypeEnumComos", resourceCulture); }
        }

        internal static string PartsListTypeEnumEplan
        {
            get { return ResourceManager.GetString("PartsListTypeEnumEplan", resourceCulture); }
        }

        internal static string PartsListTypeEnumExcel
        {
            get { return ResourceManager.GetString("PartsListTypeEnumExcel", resourceCulture); }
        }

        internal static string PartsListTypeEnumRuplanOrderList
        {
            get { return ResourceManager.GetString("PartsListTypeEnumRuplanOrderList", resourceCulture); }
        }

        internal static string PartsListTypeEnumRuplanPartsList
        {
            get { return ResourceManager.GetString("PartsListTypeEnumRuplanPartsList", resourceCulture); }
        }

        internal static string PartsListTypeEnumUndefined
        {
            get { return ResourceManager.GetString("PartsListTypeEnumUndefined", resourceCulture); }
        }

        internal static string TaskTypeEnumDeviceTask
        {
            get { return ResourceManager.GetString("TaskTypeEnumDeviceTask", resourceCulture); }
        }

        internal static string TaskTypeEnumInquiryTask
        {
            get { return ResourceManager.GetString("TaskTypeEnumInquiryTask", resourceCulture); }
        }

        internal static string TaskTypeEnumPartsListNotification
        {
            get { return ResourceManager.GetString("TaskTypeEnumPartsListNotification", resourceCulture); }
        }

        internal static string TaskTypeEnumQSCheck
        {
            get { return ResourceManager.GetString("TaskTypeEnumQSCheck", resourceCulture); }
        }

        internal static string TaskTypeEnumRequestDeviceForMfl
        {
            get { return ResourceManager.GetString("TaskTypeEnumRequestDeviceForMfl", resourceCulture); }
        }

        internal static string TaskTypeEnumRequestDeviceForProject
        {
            get { return ResourceManager.GetString("TaskTypeEnumRequestDeviceForProject", resourceCulture); }
        }

        internal static string TaskTypeEnumRequestNewDevice
        {
            get { return ResourceManager.GetString("TaskTypeEnumRequestNewDevice", resourceCulture); }
        }

        internal static string TaskTypeEnumRequestNewManufacturer
        {
            get { return ResourceManager.GetString("TaskTypeEnumRequestNewManufacturer", resourceCulture); }
        }

        internal static string TaskTypeEnumRequestPermissions
        {
            get { return ResourceManager.GetString("TaskTypeEnumRequestPermissions", resourceCulture); }
        }

        internal static string TaskTypeEnumToken
        {
            get { return ResourceManager.GetString("TaskTypeEnumToken", resourceCulture); }
        }

        internal static string TaskTypeEnumUndefined
        {
            get { return ResourceManager.GetString("TaskTypeEnumUndefined", resourceCulture); }
        }
    }
}
