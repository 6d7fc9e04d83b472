using System;
using System.Collections.Generic;

namespace SolneRio.DataManager
{
    /// <summary>
    /// Reads one discipline's subject table, which also stores a version string.
    /// </summary>
    public interface ISubjectTable
    {
        /// <summary>
        /// 返回指定ID信息的专业
        /// </summary>
        DbSubject this[Guid id] { get; }

        /// <summary>
        /// 返回表中所有专业列表信息
        /// </summary>
        List<DbSubject> AllSubject();

        /// <summary>
        /// 该子专业的类型
        /// </summary>
        SubjectType SubjectType { get; }

        /// <summary>
        /// 获取版本信息
        /// </summary>
        /// <returns></returns>
        string GetVersion();

        /// <summary>
        /// 设置版本信息
        /// </summary>
        /// <param name="ver"></param>
        void SetVersion(string ver);
    }
}
