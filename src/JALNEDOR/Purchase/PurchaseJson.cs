/*
 * Holds one purchase record in public fields: a numeric id, transaction and product ids, and a
 * status that stays -1 unless set.
 */
using JALNEDOR.Json;
using System;

namespace JALNEDOR.Purchase {
    /// <summary>
    /// The Serializable attribute marks these public fields for reading and writing by serializers.
    /// </summary>
    [Serializable]
    public class PurchaseJson : JsonBase {

        //
        // 変数
        //

        // トランザクションID
        public int id;

        // トランザクションID
        public string transactionId;

        // 商品ID
        public string productId;

        // ステータス
        public int status = -1;
    }
}
