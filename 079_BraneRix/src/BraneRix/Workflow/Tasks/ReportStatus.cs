using System;
using BraneRix.DataEngine;
using System.Data.SQLite;

namespace BraneRix.Workflow.Tasks
{
    /// <summary>
    /// Representa os possíveis estados do relatório de uma Campania
    /// </summary>
    [FlagsAttribute]
    public enum ReportStatus
    {
        /// <summary>
        /// O relatório ainda não ocorreu
        /// </summary>
        None = 0x1,
        /// <summary>
        /// O relatório já foi gerado, pode não ser printado se o nodo for errado
        /// </summary>
        Generated = 0x2,
        /// <summary>
        /// O Printed é um overflag indica que este relatório está completo
        /// </summary>
        Printed = 0x4,
        /// <summary>
        /// O Exported indica que o relatório pode ser mostrado no Browser de outro servidor
        /// </summary>
        Exported = 0x8
    };
}
