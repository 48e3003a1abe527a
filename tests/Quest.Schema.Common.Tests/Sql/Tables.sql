SELECT o.name
FROM objects o
WHERE o.type = 'U'
ORDER BY o.name
