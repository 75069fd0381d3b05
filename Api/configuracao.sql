-- Rows that point the program at this machine's services: the sign-in stand-in (505), the document
-- stand-in's folder (609) and the agency key the sign-in service knows.
INSERT INTO "UseSistemas" ("Id", "UrlApi") VALUES (505, 'http://127.0.0.1:5081/'), (609, 'file:///var/tmp/seldavio-docs/')
    ON CONFLICT ("Id") DO NOTHING;
INSERT INTO "AutenticacaoExternaAgencia" ("Agencia", "Chave")
    SELECT 'agencia-virtual', 'chave-agencia-virtual' WHERE NOT EXISTS (SELECT 1 FROM "AutenticacaoExternaAgencia");
