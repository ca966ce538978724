/*
 * Describes a failed parts list import: the list name, the missing columns, the missing mandatory
 * columns, and whether no parts list parameters were given.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class FailedPartsListImportResultDto
    {
        /// <summary>
        /// Both lists start empty, so code building this result can call Add without null checks.
        /// DataContractSerializer creates instances without running this constructor, so on the
        /// receiving side the lists come only from the message.
        /// </summary>
        public FailedPartsListImportResultDto()
        {
            MissingColumns = new List<string>();
            MissingMandatoryColumns = new List<string>();
        }
        [DataMember(Order = 1)]
        public string PartsListName { get; set; }

        [DataMember(Order = 2)]
        public IList<string> MissingColumns { get; set; }

        [DataMember(Order = 3)]
        public IList<string> MissingMandatoryColumns { get; set; }

        [DataMember(Order = 4)]
        public bool NoPartsListParametersGiven { get; set; }
    }
}
